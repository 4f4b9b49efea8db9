/// <summary>
/// What a shop product is (DB_SHOP_ITEM_DATA.cShopProductType). An item is an _ITEMDATA_; the
/// hero and item pieces raise the hero and item limits and have no item tip; a companion is a
/// hero for sale.
/// </summary>
public enum SELLTYPE : byte
{
    SELLTYPE_ITEM = 1,
    SELLTYPE_HERO_PIECE = 5,
    SELLTYPE_PVE_PIECE = 6,
    SELLTYPE_COMPANION = 7,
}
