/// <summary>
/// The shops whose products the server sends (M2C_ShoppingProducts.ProductType). Each shop's
/// number is also the currency that ShopObj shows and checks for its products: 1 points,
/// 2 charms, 3 PvP points, 4 points, 6 PvE points, 9 casino coins, 10 the event's coin item.
/// </summary>
public enum EShoppingType : byte
{
    PointShop = 1,
    Charm_Shop = 2,
    PvP_Shop = 3,
    Random_Shop = 4,
    PvE_Shop = 6,
    Special_Shop = 7,
    Recycling_Shop = 8,
    Casino_Shop = 9,
    CoinItem_Shop = 10,
}
