using UnityEngine;

//滚动列表中的一项，UIScrollViewTool按此组件收集分页
public class ScrollViewItem : MonoBehaviour
{
}
