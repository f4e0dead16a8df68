/*
 * Renders one privilege row from a string split on "#": the first part names a Common2 sprite for
 * the row's own image and the second part becomes the label. The string needs at least one "#",
 * and any parts after the second are ignored.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class itemVipDesc:ItemRender
    {
        private Image tequanIcon;
        private Text text;

        public override void Awake()
        {
            tequanIcon = transform.GetComponent<Image>();
            text = transform.Find("Text").GetComponent<Text>();
        }

        protected override void OnSetData(object data)
        {
            string[] stro = data.ToString().Split(new string[1] { "#" }, StringSplitOptions.None);
            tequanIcon.SetSprite(ResourceManager.LoadSprite("Common2", stro[0]));
            text.text = stro[1];
        }
}
