/// <summary>
/// Layer numbers of Main's start panels: the transition draws over the loading page, the name
/// panel and the main panel it reveals.
/// </summary>
public enum UIPanelType
{
    LoadingPage = 2,
    TransitionPage = 9,
    CreateNamePanel = 6,
    MainPanel = 5,
}
