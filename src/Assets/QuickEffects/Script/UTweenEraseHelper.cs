// EnterCloseAnim 可选的每种 UTweenEaseType 对应的 Uween 缓动
public static class UTweenEraseHelper
{
	/// <summary>
	/// Each case returns the Uween easing whose class and member repeat the enum name. For example,
	/// CubicOut gives Cubic.EaseOut. An enum value without a case falls to the default below.
	/// </summary>
	public static Easings GetErasings(UTweenEaseType type)
	{
		switch (type)
		{
			// The only type mapped to EaseNone rather than an In or Out member.
			case UTweenEaseType.LinearNone:
				return Linear.EaseNone;
			// Back and Elastic curves leave the 0–1 range partway through, so a value driven by
			// them briefly overshoots its end.
			case UTweenEaseType.BackIn:
				return Back.EaseIn;
			case UTweenEaseType.BackInOut:
				return Back.EaseInOut;
			case UTweenEaseType.BackOut:
				return Back.EaseOut;
			// The OutIn cases select the Out curve for the first half and the In curve for the
			// second, the reverse of InOut.
			case UTweenEaseType.BackOutIn:
				return Back.EaseOutIn;
			case UTweenEaseType.BounceIn:
				return Bounce.EaseIn;
			case UTweenEaseType.BounceInOut:
				return Bounce.EaseInOut;
			case UTweenEaseType.BounceOut:
				return Bounce.EaseOut;
			case UTweenEaseType.BounceOutIn:
				return Bounce.EaseOutIn;
			case UTweenEaseType.CircularIn:
				return Circular.EaseIn;
			case UTweenEaseType.CircularInOut:
				return Circular.EaseInOut;
			case UTweenEaseType.CircularOut:
				return Circular.EaseOut;
			case UTweenEaseType.CircularOutIn:
				return Circular.EaseOutIn;
			case UTweenEaseType.CubicIn:
				return Cubic.EaseIn;
			case UTweenEaseType.CubicInOut:
				return Cubic.EaseInOut;
			case UTweenEaseType.CubicOut:
				return Cubic.EaseOut;
			case UTweenEaseType.CubicOutIn:
				return Cubic.EaseOutIn;
			case UTweenEaseType.ElasticIn:
				return Elastic.EaseIn;
			case UTweenEaseType.ElasticInOut:
				return Elastic.EaseInOut;
			case UTweenEaseType.ElasticOut:
				return Elastic.EaseOut;
			case UTweenEaseType.ElasticOutIn:
				return Elastic.EaseOutIn;
			case UTweenEaseType.ExponentialIn:
				return Exponential.EaseIn;
			case UTweenEaseType.ExponentialInOut:
				return Exponential.EaseInOut;
			case UTweenEaseType.ExponentialOut:
				return Exponential.EaseOut;
			case UTweenEaseType.ExponentialOutIn:
				return Exponential.EaseOutIn;
			case UTweenEaseType.QuadraticIn:
				return Quadratic.EaseIn;
			case UTweenEaseType.QuadraticInOut:
				return Quadratic.EaseInOut;
			case UTweenEaseType.QuadraticOut:
				return Quadratic.EaseOut;
			case UTweenEaseType.QuadraticOutIn:
				return Quadratic.EaseOutIn;
			case UTweenEaseType.QuarticIn:
				return Quartic.EaseIn;
			case UTweenEaseType.QuarticInOut:
				return Quartic.EaseInOut;
			case UTweenEaseType.QuarticOut:
				return Quartic.EaseOut;
			case UTweenEaseType.QuarticOutIn:
				return Quartic.EaseOutIn;
			case UTweenEaseType.QuinticIn:
				return Quintic.EaseIn;
			case UTweenEaseType.QuinticInOut:
				return Quintic.EaseInOut;
			case UTweenEaseType.QuinticOut:
				return Quintic.EaseOut;
			case UTweenEaseType.QuinticOutIn:
				return Quintic.EaseOutIn;
			case UTweenEaseType.SineIn:
				return Sine.EaseIn;
			case UTweenEaseType.SineInOut:
				return Sine.EaseInOut;
			case UTweenEaseType.SineOut:
				return Sine.EaseOut;
			case UTweenEaseType.SineOutIn:
				return Sine.EaseOutIn;
			// Unknown values, such as an int cast outside the enum, play linearly instead of
			// throwing, so a wrong ease shows only as a plain tween.
			default:
				return Linear.EaseNone;
		}
	}
}
