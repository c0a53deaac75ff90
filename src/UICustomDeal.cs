/*
 * Shows a deal whose link and picture come from the loaded configuration. Init maps the deal ID to
 * one of three configured slots: it keeps that slot's link, decodes its image bytes into a sprite
 * and picks the offer slot to report. Action then logs an offers event with that slot and opens
 * the link. A slot with an empty link leaves the url, picture and reported slot as they were.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICustomDeal : UIDeal
{
    public Image image;
    string url;
    int _reward = 0;
    AdActions.IS action;

    public override void Init(UIMegaDealsManager.MegaDealsID id)
    {
        dealID = id;
        InitializeDeals(dealID);
    }

    public override void Action()
    {     
        EventBuilder.Build(AdCategories.IS.OFFERS_MM, action, null);
        Application.OpenURL(url);
    }


    private void InitializeDeals(UIMegaDealsManager.MegaDealsID id)
    {
        switch (id)
        {
            case UIMegaDealsManager.MegaDealsID.OPEN_URL_DEAL_1:
                if (!string.IsNullOrEmpty(ConfigurationLoader.Configuration.mega_deal_link_1))
                {
                    this.url = ConfigurationLoader.Configuration.mega_deal_link_1;
                    image.sprite = SpriteFromByteArray(ConfigurationLoader.Configuration.mega_deal_image_1);
                    action = AdActions.IS.OFFER_SLOT_1;
                }
                break;
            case UIMegaDealsManager.MegaDealsID.OPEN_URL_DEAL_2:
                if (!string.IsNullOrEmpty(ConfigurationLoader.Configuration.mega_deal_link_2))
                {
                    this.url = ConfigurationLoader.Configuration.mega_deal_link_2;
                    image.sprite = SpriteFromByteArray(ConfigurationLoader.Configuration.mega_deal_image_2);
                    action = AdActions.IS.OFFER_SLOT_2;
                }
                break;
            case UIMegaDealsManager.MegaDealsID.OPEN_URL_DEAL_3:
                if (!string.IsNullOrEmpty(ConfigurationLoader.Configuration.mega_deal_link_3))
                {
                    this.url = ConfigurationLoader.Configuration.mega_deal_link_3;
                    image.sprite = SpriteFromByteArray(ConfigurationLoader.Configuration.mega_deal_image_3);
                    action = AdActions.IS.OFFER_SLOT_3;
                }
                break;
        }
    }

    private Sprite SpriteFromByteArray (byte[] byteArray)
    {
        // LoadImage replaces the 4x4 placeholder size with the decoded image's size, so the sprite
        // rect built from tex.width and tex.height covers the whole picture, pivoted at its
        // centre.
        Texture2D tex = new Texture2D(4,4, TextureFormat.RGB24, false);
        tex.LoadImage(byteArray);
        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)); 
    }
}
