/*
 * Shows one attribute row: its name, its value and an arrow comparing value with valueAdd. Awake
 * finds the three child parts by name, and OnSetData fills them or hides the whole row.
 */
using UnityEngine;
using UnityEngine.UI;


namespace ItemRenders
{
    internal class AttributeCompareRender : ItemRender
    {
        PropRenderInfo v_value;
        Text v_propName;
        Text v_propValue;
        Image v_compare;

        public override void Awake()
        {
            var tr = transform;
            v_propName = tr.Find("txtName").GetComponent<Text>();
            v_propValue = tr.Find("txtValue").GetComponent<Text>();
            v_compare = tr.Find("imgCompare").GetComponent<Image>();
        }

        protected override void OnSetData(object data)
        {
            v_value = data as PropRenderInfo;
            // Rows whose value is zero, or whose data is not a PropRenderInfo, are hidden rather
            // than shown empty.
            if (v_value == null || v_value.value == 0)
            {
                ExtendFuncHelper.TrySetActive(gameObject, false);
            }
            else
            {
                ExtendFuncHelper.TrySetActive(gameObject, true);
                v_propName.text = v_value.name;
                v_propValue.text = v_value.value.ToString();

                // The arrow points up when value exceeds valueAdd; value 10 against valueAdd 8
                // gives arrow_up.
                if (v_value.value > v_value.valueAdd)
                {
                    v_compare.SetSprite(ResourceManager.LoadSprite(AtlasName.Package, "arrow_up"), "");
                }
                else if (v_value.value < v_value.valueAdd)
                {
                    v_compare.SetSprite(ResourceManager.LoadSprite(AtlasName.Package, "arrow_down"), "");
                }
                else
                {
                    v_compare.SetSprite(ResourceManager.LoadSprite(AtlasName.Package, "arrow_equal"), "");
                }
                // The sprite is still chosen, but the arrow is hidden when valueAdd is about zero,
                // so there is nothing to compare against.
                v_compare.enabled = !Mathf.Approximately(v_value.valueAdd, 0);
                v_compare.SetNativeSize();
            }
        }
    }
}
