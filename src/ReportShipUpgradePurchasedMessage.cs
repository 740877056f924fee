/*
 * Carries a purchased ShipModuleUpgrade in a message tagged OnReportShipUpgradePurchased, with
 * JSON conversion both ways handed to JSONSerializationUtility.
 */
using BattleTech;
using ZENVORIA.Util;

public class ReportShipUpgradePurchasedMessage : MessageCenterMessage
{
    public ShipModuleUpgrade purchasedShipUpgrade;

    public ReportShipUpgradePurchasedMessage(ShipModuleUpgrade purchasedShipUpgrade)
    {
        this.purchasedShipUpgrade = purchasedShipUpgrade;
    }

    public override MessageCenterMessageType MessageType
    {
        get { return MessageCenterMessageType.OnReportShipUpgradePurchased; }
    }

    public override string ToJSON()
    {
        return JSONSerializationUtility.ToJSON(this);
    }

    public override void FromJSON(string json)
    {
        JSONSerializationUtility.FromJSON(this, json);
    }

    public override string GenerateJSONTemplate()
    {
        // The template comes from an instance whose upgrade is null, so no real purchase is needed
        // to produce it.
        return JSONSerializationUtility.ToJSON(new ReportShipUpgradePurchasedMessage(null));
    }
}
