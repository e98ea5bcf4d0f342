/// <summary>
/// Three guide steps valued 1, 2 and 3, so the default 0 matches none.
/// </summary>
public enum GuideType
{
    休书一封=1,
    第一次打开百宝袋贷 = 2,
    第一次打开百宝袋贷后 =3
}
