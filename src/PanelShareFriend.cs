/*
 * Runs the share-with-friends screen: it shows a QR code, the link behind it, and today's and
 * total counts, and lets the player share the link or save the QR image. OnShow asks SdkManager
 * for share info and sends a sharedcoin data request over Net. When
 * "proxy_event_share_data_updated" fires, UpdateCodeImg reads the base64 image and the link from
 * the proxy_share singleton. Init must run before InitEvent, because InitEvent binds clicks on the
 * button objects that Init looks up. Saving draws the avatar over the centre of the QR texture,
 * writes the result as a PNG file and passes that path to the photo library.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>  
/// 摘要说明：分享好友功能界面类  
/// </summary>  
public class PanelShareFriend : BasePanel
{
    /// <summary>
    /// Both labels are filled with plain numbers by Toc_player_view_sharedcoin_data.
    /// </summary>
    Text GetToday ;
    Text GetTotal ;
    Image CodeImg;

    GameObject btnShare;
    GameObject btnSaveTo;
    /// <summary>
    /// Set only in UpdateCodeImg, so it stays empty until the share data event arrives, and
    /// OnShareClick refuses to share until then.
    /// </summary>
    string link;
    public PanelShareFriend() : base()
    {
        base.SetPanelPrefabPath("shareGo");
    }

    /// <summary> 
    /// 摘要：初始化
    /// </summary>
    public override void Init()
    {
        GetToday = this.m_tran.Find("todayGet/Text").GetComponent<Text>();
        GetTotal = this.m_tran.Find("totalGet/Text").GetComponent<Text>();
        CodeImg = this.m_tran.Find("code").GetComponent<Image>();
        btnShare = this.m_tran.Find("btnshare").gameObject;
        btnSaveTo = this.m_tran.Find("btnsave").gameObject;
    }

    //绑定事件监听器
    public override void InitEvent()
    {
        AddEventListener("proxy_event_share_data_updated", UpdateCodeImg);
        btnSaveTo.Get().Click(OnSaveQCodeImg);
        btnShare.Get().Click(OnShareClick);
    }

    private void UpdateCodeImg()
    {
        // Convert.FromBase64String throws if qrcode_img is null or not valid base64.
        var bytes = Convert.FromBase64String(Singleton<proxy_share>.Instance.qrcode_img);
        link = Singleton<proxy_share>.Instance.link;
        SetQRCode(bytes);
    }

    public  void SetQRCode(byte[] bytes)
    {
        // The 1x1 size is only a placeholder, because LoadImage resizes the texture to the decoded
        // image. The sprite then covers the whole texture with a centred pivot.
        Texture2D texture = new Texture2D(1, 1);
        texture.LoadImage(bytes);
        CodeImg.SetSprite(UnityEngine.Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one / 2), "");
    }

    /// <summary> 
    /// 摘要：OnBack
    /// </summary>
    public override  void OnBack()
    {
      
    }

    public override  void OnDestroy()
    {
    }

    public override  void OnHide()
    {
 
    }

    public override  void OnShow()
    {
        // Only requests are sent here, and the labels and QR code are filled later when the
        // responses arrive.
        SdkManager.GetShareInfo();
        tos_player_view_sharedcoin_data useinfo = new tos_player_view_sharedcoin_data();
        Net.Send(useinfo);
    }

    private void Toc_player_view_sharedcoin_data(toc_player_view_sharedcoin_data data)
    {
        GetToday.text = data.daily_inc_cnt.ToString();
        GetTotal.text = data.accumulate_cnt.ToString();
    }

    public override  void Update()
    {
    }

    private void OnSaveQCodeImg(GameObject target, PointerEventData eventData)
    {
        // Without a sprite there is nothing to composite, so a tip is shown instead.
        if (CodeImg.sprite != null)
        {
            #region Texture2D

            Sprite origin = CodeImg.sprite;

            //这里一定是（原图片Sprite.rect.width,原图片Sprite.rect.height）
            var texture2D = new Texture2D((int)origin.rect.width, (int)origin.rect.height);

            //将刚才使用的格子中的原图片像素，复制到texture2D
            texture2D.SetPixels32((origin.texture).GetPixels32());

            //获得附加图片
            origin = CodeImg.transform.Find("avatar_img").GetComponent<Image>().sprite;
            // Scale 1 and zero rotation make the TRS matrix an identity, so each avatar pixel
            // lands at its position minus half the avatar size plus half the base size. With a
            // 400x400 base and an 80x80 avatar, pixel (0,0) maps to (160,160) and (79,79) maps to
            // (239,239), which centres the avatar.
            float scale = 1;
            Quaternion rotation = Quaternion.Euler(Vector3.forward * (0));
            Vector4 offset = new Vector4(texture2D.width / 2,texture2D.height / 2);
          
            //遍历附加图片中的所有像素
            for (int col = 0; col < origin.rect.width; col++)
                for (int row = 0; row < origin.rect.height; row++)
                {
                    var tempColor = origin.texture.GetPixel(col, row);
                    // Pixels with alpha of 0.2 or less are skipped, so the avatar's transparent
                    // edges leave the QR pixels underneath unchanged.
                    if (tempColor.a > 0.2f)
                    {
                        Vector4 pos = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one * scale) *
                                         (Vector4)(new Vector2(col, row) - origin.rect.size / 2) + offset;
                        int x = Mathf.RoundToInt(pos.x);
                        int y = Mathf.RoundToInt(pos.y);
                        texture2D.SetPixel(x, y, tempColor);
                    }
                }

            //把qrcode生成的图片保存到本地
            var pngData = texture2D.EncodeToPNG();

            // FileMode.Create overwrites the previous save, and the same path is then handed to
            // SdkManager.
            FileStream fileStream = File.Open(PathUtils.BundleResourcePath + "custom_share_qcode.png",FileMode.Create);
            fileStream.Write(pngData, 0, pngData.Length);
            fileStream.Flush();
            fileStream.Close();
            //保存图片至相册
            SdkManager.SaveFileToPhotoLib(PathUtils.BundleResourcePath + "custom_share_qcode.png");
            #endregion
        }
        else
        {
            UIManager.ShowTipPanel("Failed to load QR Code");
        }
    }

    private void OnShareClick(GameObject target, PointerEventData eventData)
    {
       // Shows a tip instead of calling the SDK while no link has been received yet.
       if (string.IsNullOrEmpty(link))
        {
            UIManager.ShowTipPanel("Get link unsuccessfully");
            return;
        }
        SdkManager.ShareLink(link);
    }

    /// <summary> 
    /// 摘要：后端推送link修改和分享到账记录。
    /// </summary>
    private void Toc_player_notify_share_link(toc_player_notify_share_link data)
    {

    }
}
