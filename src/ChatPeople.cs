/// <summary>
/// Two chat partners, GirlFriend valued 1 and Mother valued 2, with no zero member.
/// </summary>
public enum ChatPeople
{
    GirlFriend = 1,
    Mother = 2
}
