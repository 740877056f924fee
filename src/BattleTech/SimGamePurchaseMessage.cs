/*
 * Describes a shop transaction in the sim game: the shop item, its price, and whether it was a
 * purchase, a sale or an add. It is published as a message-center event, with JSON conversion
 * through the shared serialization utility.
 */
using ZENVORIA.Util;

namespace BattleTech
{
  public class SimGamePurchaseMessage : MessageCenterMessage
  {
    public ShopDefItem item;
    public int price;
    /// <summary>
    /// The enum is nested inside this class, so callers refer to it as
    /// SimGamePurchaseMessage.TransactionType.
    /// </summary>
    public SimGamePurchaseMessage.TransactionType transactionType;
    public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnSimGamePurchase; } }

    public SimGamePurchaseMessage(ShopDefItem shopItem, int transactionPrice, SimGamePurchaseMessage.TransactionType transactionType)
    {
      this.item = shopItem;
      this.price = transactionPrice;
      this.transactionType = transactionType;
    }
    public override string ToJSON()
    {
      return JSONSerializationUtility.ToJSON<SimGamePurchaseMessage>(this);
    }

    public override void FromJSON(string json)
    {
      JSONSerializationUtility.FromJSON<SimGamePurchaseMessage>(this, json);
    }

    public override string GenerateJSONTemplate()
    {
      // The template uses no item, a zero price and the Purchase type.
      return JSONSerializationUtility.ToJSON<SimGamePurchaseMessage>(new SimGamePurchaseMessage(null, 0, SimGamePurchaseMessage.TransactionType.Purchase));
    }

    /// <summary>
    /// Declared in the order Purchase, Sell, Add, so their underlying values are 0, 1 and 2;
    /// reordering the members changes those values.
    /// </summary>
    public enum TransactionType
    {
      Purchase,
      Sell,
      Add
    }
  }
}
