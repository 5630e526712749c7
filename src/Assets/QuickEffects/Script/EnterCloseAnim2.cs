/*
 * Starts enter or close animations on its own GameObject from serialized settings. Each public
 * method reads its AnimType, splits it into one or more single effects, and starts each one with
 * the matching e_ or c_ fields. It then sets the easing of the returned effect or tween from the
 * ease setting. Values from 1000 up are matched whole instead of split. Both methods do nothing
 * while the object itself is inactive.
 */
using UnityEngine;

public class EnterCloseAnim2 : MonoBehaviour {

    /// <summary>
    /// Single effects use the codes 1 to 6, and combined values put one code in each decimal digit:
    /// PosScaleAlpha is 1 + 2*10 + 3*100 = 321.
    /// </summary>
    public enum AnimType
    {
        Disable = 0,
        Alpha = 1,
        Scale = 2,
        Pos = 3,
        Size = 4,
        Fill = 5,
        Rotation = 6,
        ScaleAlpha =Alpha + Scale *10,
        PosAlpha = Alpha + Pos * 10,
        PosScale = Scale + Pos * 10,
        PosScaleAlpha = Alpha + Scale * 10 + Pos * 100,
        SizeAlpha = Alpha + Size * 10,
        SizeScale = Scale + Size * 10,
        SizePos = Pos + Size*10,

        RotationAlpha = Alpha + Rotation * 10,
        RotationScale = Scale + Rotation * 10,
        RotationPos = Pos + Rotation * 10,

        /// <summary>
        /// At 1001 this lies above the digit-packed range, so it is never split into digits.
        /// </summary>
        CenterDiffuce = 1001,
    }

    #region  进入动画参数
    /// <summary>
    /// Enter settings are hidden from the default inspector but still serialized.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public AnimType _enterAnim;
    [HideInInspector]
    [SerializeField]
    public float e_AnimTime = 0.2f;         //动画时间
	[HideInInspector]
	[SerializeField]
	public float e_DelayTime;
    [HideInInspector]
    [SerializeField]
    public float e_alpha;                   //透明度
    [HideInInspector]
    [SerializeField]
    public float e_scale;                   //缩放量
    [HideInInspector]
    [SerializeField]
    public float e_dx;                          //水平位置量
    [HideInInspector]
    [SerializeField]
    public float e_dy;                          //垂直位置量
    [HideInInspector]
    [SerializeField]
    public bool e_isHeight;                 //大小缩放是否作用与高度
    [HideInInspector]
    [SerializeField]
    public int    e_width;              //宽度大小
    [HideInInspector]
    [SerializeField]
    public int    e_height;              //高度大小
    [HideInInspector]
    [SerializeField]
    public bool e_rotX;
    [HideInInspector]
    [SerializeField]
    public bool e_rotY;
    [HideInInspector]
    [SerializeField]
    public bool e_rotZ;
    [HideInInspector]
    [SerializeField]
    public float e_rotAngle;                //旋转角度
    [HideInInspector]
    [SerializeField]
    public UTweenEaseType e_esae = UTweenEaseType.LinearNone;
    [HideInInspector]
    [SerializeField]
    public UIWidget.Pivot e_sizePivot = UIWidget.Pivot.Bottom;
    #endregion
    #region 关闭动画参数
    [HideInInspector]
    [SerializeField]
    public AnimType _closeAnim;
    [HideInInspector]
    [SerializeField]
    public float c_AnimTime = 0.2f;
	[HideInInspector]
	[SerializeField]
	public float c_DelayTime;
    [HideInInspector]
    [SerializeField]
    public float c_alpha;
    [HideInInspector]
    [SerializeField]
    public float c_scale;                   
    [HideInInspector]
    [SerializeField]
    public float c_dx;                         
    [HideInInspector]
    [SerializeField]
    public float c_dy;
    [HideInInspector]
    [SerializeField]
    public bool c_isHeight;                 //大小缩放是否作用与高度
    [HideInInspector]
    [SerializeField]
    public int c_width;
    [HideInInspector]
    [SerializeField]
    public int c_height;              //高度
    [HideInInspector]
    [SerializeField]
    public bool c_rotX;
    [HideInInspector]
    [SerializeField]
    public bool c_rotY;
    [HideInInspector]
    [SerializeField]
    public bool c_rotZ;
    [HideInInspector]
    [SerializeField]
    public float c_rotAngle;
    [HideInInspector]
    [SerializeField]
    public UTweenEaseType c_esae = UTweenEaseType.LinearNone;
    [HideInInspector]
    [SerializeField]
    public UIWidget.Pivot c_sizePivot = UIWidget.Pivot.Bottom;


    #endregion



    public void OnEnterAnim2()
    {
		// activeSelf looks only at this object's own flag, so an object under an inactive parent
		// still gets its tweens started.
		if (!gameObject.activeSelf)
			return;
		int type = (int)_enterAnim;
		if(type < 1000)
		{
			// Reads the digits lowest first. For 321: 321%10=1 gives Alpha, 32%10=2 gives Scale, 3
			// gives Pos, and then type becomes 0 and the loop stops. A digit of 0, 7, 8 or 9
			// matches no case and is skipped. All effects started here share one time, delay and
			// easing.
			while(type > 0)
			{
				switch((AnimType)(type%10))
				{
				case AnimType.Alpha:	UIAlphaEffect.OnEnter(gameObject, e_alpha, e_AnimTime, e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae); break;
				case AnimType.Scale:	UIScaleEffect.OnEnter(gameObject, e_scale, e_AnimTime, e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae); break;
				case AnimType.Pos:		UIPosEffect.OnEnter(gameObject, e_dx, e_dy, e_AnimTime, e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae); break;
				case AnimType.Size:		if (e_isHeight) UISizeEffect.HeightOnEnter(gameObject, e_height, e_sizePivot, e_AnimTime, e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae); else UISizeEffect.WidthOnEnter(gameObject, e_width, e_sizePivot, e_AnimTime, e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae); break;
				case AnimType.Fill:		UISizeEffect.FillOnEnter(gameObject, e_AnimTime, e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae); break;
				case AnimType.Rotation: 
					// Reads world-space Euler angles. Each checked axis gets its own tween from
					// the current angle plus e_rotAngle back to the current angle, so the object
					// ends where it started.
					Vector3 angle = gameObject.transform.rotation.eulerAngles;
					if(e_rotX) TweenRX.Add(gameObject, e_AnimTime, angle.x).From(angle.x+e_rotAngle).Delay(e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae); 
					if(e_rotY) TweenRY.Add(gameObject, e_AnimTime, angle.y).From(angle.y+e_rotAngle).Delay(e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae); 
					if(e_rotZ) TweenRZ.Add(gameObject, e_AnimTime, angle.z).From(angle.z+e_rotAngle).Delay(e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae); 
					break;
				}
				type /= 10;
			}
		}
		else
		{
			// Only CenterDiffuce is handled, so any other value from 1000 up starts nothing.
			switch(_enterAnim)
			{
			case AnimType.CenterDiffuce:		UICenterDiffuceEffect.OnEnter(gameObject, e_AnimTime, e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae); break;
			}
		}
    }


    /// <summary>
    /// Mirrors OnEnterAnim2 with the c_ settings, decoding digits the same way.
    /// </summary>
    public void OnCloseAnim2()
    {
		if (!gameObject.activeSelf)
			return;
		// Combined close values decode lowest digit first, as on enter: SizeAlpha (41) starts
		// alpha, then size.
		int type = (int)_closeAnim;
		if(type < 1000)
		{
			while(type > 0)
			{
				switch((AnimType)(type%10))
				{
				case AnimType.Alpha:	UIAlphaEffect.OnClose(gameObject, c_alpha, c_AnimTime, c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae); break;
				case AnimType.Scale:	UIScaleEffect.OnClose(gameObject, c_scale, c_AnimTime, c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae); break;
				case AnimType.Pos:		UIPosEffect.OnClose(gameObject, c_dx, c_dy, c_AnimTime, c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae); break;
				case AnimType.Size:		if (c_isHeight) UISizeEffect.HeightOnClose(gameObject, c_height, c_sizePivot, c_AnimTime, c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae); else UISizeEffect.WidthOnClose(gameObject, c_width, c_sizePivot, c_AnimTime, c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae); break;
				case AnimType.Fill:		UISizeEffect.FillOnClose(gameObject, c_AnimTime, c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae); break;
				// Unlike the enter rotation, this turns away from the current angle. For example,
				// z at 0 with c_rotAngle 90 ends at 90, so the object is left rotated.
				case AnimType.Rotation: Vector3 angle = gameObject.transform.rotation.eulerAngles;
					if(c_rotX) TweenRX.Add(gameObject, c_AnimTime, angle.x+c_rotAngle).Delay(c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae); 
					if(c_rotY) TweenRY.Add(gameObject, c_AnimTime, angle.y+c_rotAngle).Delay(c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae); 
					if(c_rotZ) TweenRZ.Add(gameObject, c_AnimTime, angle.z+c_rotAngle).Delay(c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae); 
					break;
				}
				type /= 10;
			}
		}
		else
		{
			switch(_closeAnim)
			{
			// Uses the close variant of the same effect, with the close time, delay and easing.
			case AnimType.CenterDiffuce:		UICenterDiffuceEffect.OnClose(gameObject, c_AnimTime, c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae); break;
			}
		}
    }
}
