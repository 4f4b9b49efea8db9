/// <summary>
/// Product types of the point shop (DB_SHOP_ITEM_DATA.cShopProductType) beside SELLTYPE's.
/// </summary>
public enum ENUM_SHOP_TYPE : byte
{
    /// <summary>A draw of an added effect for an equipment (DrawEquipBuffWnd).</summary>
    SHOP_TYPE_EQUIP_BUFF = 8,
}
