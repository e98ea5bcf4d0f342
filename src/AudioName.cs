/// <summary>
/// Sound identifiers: StartLoad is 0 and the nine members after it take 1 through 9.
/// </summary>
public enum AudioName
{
    StartLoad = 0,
    点击音效,
    工作界面,
    红颜攻略进度音效,
    红颜界面,
    健康心情恢复音效,
    金币获取1,
    书信展开,
    月光宝盒界面,
    主界面,
}
