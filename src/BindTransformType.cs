/// <summary>
/// Two bind points valued 1 and 1000, so a default of 0 matches neither.
/// </summary>
public enum BindTransformType
{
    MainPanelRoleRoot = 1,

    UI_MainWorkButton = 1000
}
