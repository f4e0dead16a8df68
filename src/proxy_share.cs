/// <summary>
/// The player's share data the share SDK reports ("proxy_event_share_data_updated"): the QR code
/// image (base64 PNG), the link it encodes and the game icon's address.
/// </summary>
public class proxy_share
{
    public string qrcode_img;
    public string link;
    public string iconUrl;
}
