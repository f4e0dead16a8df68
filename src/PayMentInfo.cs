/// <summary>
/// One purchase as SdkManager hands it to the store SDK (SdkBase.Pay).
/// </summary>
public class PayMentInfo
{
    /// <summary>
    /// Recharge id and count asked for, and the session of the request.
    /// </summary>
    public int payCode;
    public int payCount;
    public uint paySessionId;

    public TDRecharge CfgRecharge;
    public string Sku;
    public string productId;
    public string productName;
    public string productDesc;
    public string productCount;
    public string price;
    public int rate;
    public string coinName;
    public string serverId;
    public string roleId;
    public string roleName;
    public string level;
    /// <summary>
    /// Passed back by the store to the game server with the payment.
    /// </summary>
    public string callbackInfo;

    public void Clear()
    {
        payCode = 0;
        payCount = 0;
        paySessionId = 0;
        CfgRecharge = null;
        Sku = null;
        productId = null;
        productName = null;
        productDesc = null;
        productCount = null;
        price = null;
        rate = 0;
        coinName = null;
        serverId = null;
        roleId = null;
        roleName = null;
        level = null;
        callbackInfo = null;
    }
}
