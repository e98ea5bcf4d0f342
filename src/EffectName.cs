/// <summary>
/// One effect name, 送礼爱心, valued 1, so the default 0 matches no member.
/// </summary>
public enum EffectName
{
    送礼爱心 = 1,
}
