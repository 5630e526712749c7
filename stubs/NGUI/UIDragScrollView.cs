// Stand-in for NGUI's UIDragScrollView: marks an object whose drags scroll a scroll view (there is no
// drag delivery in this stand-in; only the enabled flag that UIReuseContent sets is kept).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
