/// <summary>
/// String names for events logged through the Facebook app-event call.
/// </summary>
public class AnEvent
{
    //游戏开始
    public const string GAME_START = "ON_GAME_START";

    //关卡开始
    public const string LEVEL_START = "ON_LEVEL_START";
}
