/// <summary>
/// Three line states numbered 0 to 2: Wait, Drag, TakeBack.
/// </summary>
public enum LineState
{
	Wait,
	Drag,
	TakeBack
}
