/*
 * A hero icon in the rune hero picker. OnSetData loads the hero's role sprite, and clicking the
 * icon dispatches "ui_rune_select_hero" with the hero's config id.
 */
using UnityEngine.UI;
using UnityEngine;

namespace TheAnswer.UI
{
    public class ItemRuneSelectHero : ItemRender
    {
        private Image iconImg;
	
        private ConfigHeroLine mData;
	
        //retrive our references
        public override void Awake()
        {
            iconImg = transform.Find("IconAnchor/Icon").GetComponent<Image>();
            // The click is hooked to the icon image, not to the whole row.
            UGUIClickHandler.Get(iconImg.gameObject).onPointerClick += RuneSelectHero;
        }

        void RuneSelectHero(GameObject target, UnityEngine.EventSystems.PointerEventData eventData)
        {
            GameDispatcher.Dispatch("ui_rune_select_hero", mData.ID);
        }
    
        protected override void OnSetData(object data)
        {
            mData = data as ConfigHeroLine;
            iconImg.SetSprite(ResourceManager.LoadSprite("Role", mData.Icon));
        }
    }

}
