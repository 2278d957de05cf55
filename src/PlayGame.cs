/// <summary>
/// Raised by the card handlers when a card needs activation.
/// </summary>
public class PlayGame
{
	public static bool isShowTou_JH;
}
