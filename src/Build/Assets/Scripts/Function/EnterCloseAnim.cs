/*
 * Plays configurable open and close animations on a UI object. Fields prefixed e_ configure the
 * enter animation and fields prefixed c_ configure the close one. OnEnterAnim and OnCloseAnim read
 * these fields and start tweens through the UI effect helpers and the rotation tweens. An AnimType
 * below 1000 is read digit by digit, each decimal digit naming one base animation, so a combined
 * type starts several animations in one call with shared duration, delay and easing. Values of
 * 1000 or more name a single special effect.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 动画配置文件。
/// 动画使用方法：在场景面板中选择一个物体，Add Component EnterCloseAnim 脚本。
/// 在打开的窗口调用<see cref=" EnterCloseAnim.OnEnterAnim()"/>，
/// 在关闭的窗口调用<see cref=" EnterCloseAnim.OnCloseAnim()"/>.
/// 组合动画示例--打开动画有位移，alpah，缩放。
/// 编辑模式有实时预览，可编辑好动画，在发布后只保留调用<see cref=" EnterCloseAnim.OnEnterAnim()"/>，
/// <see cref=" EnterCloseAnim.OnCloseAnim()"/>
/// </summary>
public class EnterCloseAnim : MonoBehaviour
{
    /// <summary>
    /// Values below 1000 encode combinations in decimal digits, each digit being a base type from 1
    /// to 6. For example PosScaleAlpha = 321 splits into 1 (Alpha), 2 (Scale) and 3 (Pos).
    /// </summary>
    public enum AnimType : int
    {
        Disable = 0,//无动画
        Alpha = 1,
        Scale = 2,//缩放
        Pos = 3,//位移
        Size = 4,//尺寸
        Fill = 5,//进度条动画
        Rotation = 6,//旋转

        //组合动画
        ScaleAlpha = 21,
        PosAlpha = 31,
        PosScale = 32,
        PosScaleAlpha = 321,
        SizeAlpha = 41,
        SizeScale = 42,
        SizePos = 43,
        RotationAlpha = 61,
        RotationScale = 62,
        RotationPos = 63,
        /// <summary>
        /// The only value from 1000 up; it is matched whole in the else branches and never split
        /// into digits.
        /// </summary>
        CenterDiffuce = 1001,

    }


    #region 属性
    /// <summary>
    /// 进入动画类型
    /// </summary>
    [SerializeField]
    [HideInInspector]
    public AnimType _enterAnim = AnimType.Disable;

    /// <summary>
    /// Duration and delay passed to every enter tween, so all parts of a combined animation share
    /// them.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public float e_AnimTime = 0.2f;
    [HideInInspector]
    [SerializeField]
    public float e_DelayTime = 0;
    /// <summary>
    /// Turned into an easing function by UTweenEraseHelper.GetErasings and assigned to each enter
    /// tween.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public UTweenEaseType e_esae = UTweenEaseType.LinearNone;

    //alpha参数
    [HideInInspector]
    [SerializeField]
    public float e_alpha = 0;//透明度动画参数

    //scale动画参数
    [HideInInspector]
    [SerializeField]
    public float e_scale;//进入scale

    //offset动画参数
    [HideInInspector]
    [SerializeField]
    public float e_dx;
    /// <summary>
    /// Together with e_dx, this is the offset passed to UIPosEffect.OnEnter for a Pos digit.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public float e_dy;

    //size动画参数
    [HideInInspector]
    [SerializeField]
    public bool e_isHeight = false;
    /// <summary>
    /// Passed to UISizeEffect.WidthOnEnter when e_isHeight is false; otherwise e_height goes to
    /// HeightOnEnter.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public int e_width;
    [HideInInspector]
    [SerializeField]
    public int e_height;
    /// <summary>
    /// Pivot handed to the size effect along with the width or height.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public UIWidget.Pivot e_sizePivot = UIWidget.Pivot.Bottom;

    //rotation 动画参数
    [HideInInspector]
    [SerializeField]
    public bool e_rotX;
    [HideInInspector]
    [SerializeField]
    public bool e_rotY;
    [HideInInspector]
    [SerializeField]
    public bool e_rotZ;
    /// <summary>
    /// Angle added on each enabled axis. The enter rotation starts at the current angle plus this
    /// value and tweens back to the current angle, with one tween per axis.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public float e_rotAngle = 0;

    /// <summary>
    /// 关闭动画类型
    /// </summary>
    [SerializeField]
    [HideInInspector]
    public AnimType _closeAnim = AnimType.Disable;

    //alpha close参数
    [HideInInspector]
    [SerializeField]
    public float c_AnimTime = 0.2f;
    /// <summary>
    /// Close duration and delay, shared by every close tween in the same way as the enter ones.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public float c_DelayTime = 0;
    [HideInInspector]
    [SerializeField]
    public UTweenEaseType c_esae = UTweenEaseType.LinearNone;

    [HideInInspector]
    [SerializeField]
    public float c_alpha;//透明度动画参数

    //scale close参数
    [HideInInspector]
    [SerializeField]
    public float c_scale;//退出scale

    //offset close参数
    [HideInInspector]
    [SerializeField]
    public float c_dx;
    [HideInInspector]
    [SerializeField]
    public float c_dy;

    //size close参数
    [HideInInspector]
    [SerializeField]
    public bool c_isHeight = false;
    /// <summary>
    /// Passed to UISizeEffect.WidthOnClose when c_isHeight is false.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public int c_width;
    [HideInInspector]
    [SerializeField]
    public int c_height;
    [HideInInspector]
    [SerializeField]
    public UIWidget.Pivot c_sizePivot = UIWidget.Pivot.Bottom;

    //rotation close参数
    [HideInInspector]
    [SerializeField]
    public bool c_rotX;
    [HideInInspector]
    [SerializeField]
    public bool c_rotY;
    [HideInInspector]
    [SerializeField]
    public bool c_rotZ;
    /// <summary>
    /// The close rotation goes the other way from the enter one: from the current angle toward the
    /// current angle plus this value.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public float c_rotAngle = 0;

    #endregion

    #region 启动动画接口
    /// <summary>
    /// Starts the configured enter tweens and returns at once; the tweens then run on their own.
    /// </summary>
    public void OnEnterAnim()
    {
        // Only the object's own active flag is checked, so an object under an inactive parent
        // still gets its tweens started.
        if (!gameObject.activeSelf)
            return;

        int animType = (int)_enterAnim;
        if (animType < 1000)
        {
            // A do-while, so Disable (0) still runs once: 0 % 10 is 0, which falls to default, and
            // 0 / 10 ends the loop. For 321 the passes see 1, 2, then 3, after which animType is
            // 0.
            do
            {
                //分解组合动画
                switch ((AnimType)(animType % 10))
                {
                    //透明度动画
                    case AnimType.Alpha:
                        UIAlphaEffect.OnEnter(gameObject, e_alpha, e_AnimTime, e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae);
                        break;
                    //缩放动画
                    case AnimType.Scale:
                        UIScaleEffect.OnEnter(gameObject, e_scale, e_AnimTime, e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae);
                        break;
                    //位移动画
                    case AnimType.Pos:
                        UIPosEffect.OnEnter(gameObject, e_dx, e_dy, e_AnimTime, e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae);
                        break;
                    //尺寸变化动画
                    case AnimType.Size:
                        // Each Size digit animates one dimension only, height or width as
                        // e_isHeight picks.
                        if (e_isHeight)
                            UISizeEffect.HeightOnEnter(gameObject, e_height, e_sizePivot, e_AnimTime, e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae);
                        else
                            UISizeEffect.WidthOnEnter(gameObject, e_width, e_sizePivot, e_AnimTime, e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae);
                        break;
                    //进度条变化动画
                    case AnimType.Fill:
                        UISizeEffect.FillOnEnter(gameObject, e_AnimTime, e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae);
                        break;
                    //旋转动画
                    case AnimType.Rotation:
                        // Read once before any tween is added, so every enabled axis starts from
                        // the same angles of transform.rotation.
                        Vector3 eEuler = gameObject.transform.rotation.eulerAngles;
                        if (e_rotX)
                        {
                            // From sets the start to the current angle plus e_rotAngle, and the
                            // tween ends at the current angle.
                            TweenRX.Add(gameObject, e_AnimTime, eEuler.x).From(eEuler.x + e_rotAngle).Delay(e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae);
                        }
                        if (e_rotY)
                        {
                            TweenRY.Add(gameObject, e_AnimTime, eEuler.y).From(eEuler.y + e_rotAngle).Delay(e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae);
                        }
                        if (e_rotZ)
                        {
                            TweenRZ.Add(gameObject, e_AnimTime, eEuler.z).From(eEuler.z + e_rotAngle).Delay(e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae);
                        }
                        break;
                    // Digits 0 and 7 to 9 have no base animation and add nothing.
                    default:
                        break;
                }
                animType /= 10;
            }
            while (animType > 0);
        }
        else
        {
            // Types from 1000 up are matched whole; any such value other than CenterDiffuce does
            // nothing.
            switch (_enterAnim)
            {
                case AnimType.CenterDiffuce:
                    UICenterDiffuceEffect.OnEnter(gameObject, e_AnimTime, e_DelayTime).Easing = UTweenEraseHelper.GetErasings(e_esae);
                    break;
                default:
                    break;
            }

        }
    }

    /// <summary>
    /// Mirror of OnEnterAnim, driven by the c_ fields and the Close variants of the effects, with
    /// the same digit decoding.
    /// </summary>
    public void OnCloseAnim()
    {
        if (!gameObject.activeSelf)
            return;

        int animType = (int)_closeAnim;
        if (animType < 1000)
        {
            do
            {
                //分解组合动画
                switch ((AnimType)(animType % 10))
                {
                    //透明度动画
                    case AnimType.Alpha:
                        // Each close effect gets its Easing from c_esae, just as the enter ones
                        // use e_esae.
                        UIAlphaEffect.OnClose(gameObject, c_alpha, c_AnimTime, c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae);
                        break;
                    //缩放动画
                    case AnimType.Scale:
                        UIScaleEffect.OnClose(gameObject, c_scale, c_AnimTime, c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae);
                        break;
                    //位移动画
                    case AnimType.Pos:
                        UIPosEffect.OnClose(gameObject, c_dx, c_dy, c_AnimTime, c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae);
                        break;
                    //尺寸变化动画
                    case AnimType.Size:
                        if (c_isHeight)
                            UISizeEffect.HeightOnClose(gameObject, c_height, c_sizePivot, c_AnimTime, c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae);
                        else
                            UISizeEffect.WidthOnClose(gameObject, c_width, c_sizePivot, c_AnimTime, c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae);
                        break;
                    //进度条变化动画
                    case AnimType.Fill:
                        UISizeEffect.FillOnClose(gameObject, c_AnimTime, c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae);
                        break;
                    //旋转动画
                    case AnimType.Rotation:
                        // No From is set here; each target is the current angle of
                        // transform.rotation plus c_rotAngle.
                        Vector3 cEuler = gameObject.transform.rotation.eulerAngles;
                        if (c_rotX)
                        {
                            TweenRX.Add(gameObject, c_AnimTime, cEuler.x + c_rotAngle).Delay(c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae);
                        }
                        if (c_rotY)
                        {
                            TweenRY.Add(gameObject, c_AnimTime, cEuler.y + c_rotAngle).Delay(c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae);
                        }
                        if (c_rotZ)
                        {
                            TweenRZ.Add(gameObject, c_AnimTime, cEuler.z + c_rotAngle).Delay(c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae);
                        }
                        break;
                    default:
                        break;
                }
                // Drops the digit just handled; the loop ends when no digits remain.
                animType /= 10;
            }
            while (animType > 0);
        }
        else
        {
            // As on enter, only CenterDiffuce has a close effect among the types from 1000 up.
            switch (_closeAnim)
            {
                case AnimType.CenterDiffuce:
                    UICenterDiffuceEffect.OnClose(gameObject, c_AnimTime, c_DelayTime).Easing = UTweenEraseHelper.GetErasings(c_esae);
                    break;
                default:
                    break;
            }

        }
    }
    #endregion
}
