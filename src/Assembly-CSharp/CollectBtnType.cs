public enum CollectBtnType
{
    CollectX2ByAd,
    CollectX20ByMoney
}
