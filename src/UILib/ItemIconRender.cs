/*
 * Draws an item slot from CDItemData: a quality frame, the icon, and an optional name, count and
 * selection marker. Awake caches the required Frame and Image children. The optional children stay
 * null when absent and are skipped later. SetFrameStyle may switch the frame atlas and prefix and
 * sets the size mode used by the next OnSetData. Selected writes through to the data object, so
 * the selection is stored on the data rather than on the render.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UILib
{
    public class ItemIconRender : ItemRender
    {
        /// <summary>
        /// The frame sprite name is this prefix plus the quality, so quality 3 loads "item_frame_3"
        /// from the "Strengthen" atlas unless SetFrameStyle replaces them.
        /// </summary>
        private string m_atlasName = "Strengthen"; 
        private string m_qualityPrefix = "item_frame_";
        private Image m_imgQuality;
        private Image m_imgIcon;
        private Text m_txtName;
        private Text m_txtNum;
        private Image m_imgSelected;
        private CDItemData m_data;
        private int m_sizeType;
        private float m_fitHeight;

        public override void Awake()
        {
            m_imgQuality = transform.Find("Frame").GetComponent<Image>();
            m_imgIcon = transform.Find("Image").GetComponent<Image>();

            Transform child = transform.Find("Text");
            if (child != null)
            {
                m_txtName = child.GetComponent<Text>();
            }

            child = transform.Find("Num");
            if (child != null)
            {
                m_txtNum = child.GetComponent<Text>();
            }

            child = transform.Find("Selected");
            if (child != null)
            {
                m_imgSelected = child.GetComponent<Image>();
            }
        }

        public void SetFrameStyle(string oprateName, string qualityPath, int type = 0)
        {
            // Both names must be non-empty to replace the frame style; otherwise the previous one
            // is kept, while the size type is always updated.
            if (!string.IsNullOrEmpty(oprateName) && !string.IsNullOrEmpty(qualityPath))
            {
                m_atlasName = oprateName;
                m_qualityPrefix = qualityPath;
            }

            m_sizeType = type;
        }

        public CDItemData ItemData
        {
            get
            {
                return m_data;
            }
        }

        public bool Selected
        {
            get
            {
                return m_data != null && m_data.selected;
            }
            set
            {
                if (m_data != null)
                {
                    m_data.selected = value;
                    // The marker's enabled flag is only written when it differs from the new
                    // selection state.
                    if (m_imgSelected != null && m_imgSelected.enabled != m_data.selected)
                    {
                        m_imgSelected.enabled = m_data.selected;
                    }
                }
            }
        }

        protected override void OnSetData(object data)
        {
            m_data = data as CDItemData;

            if (m_data != null && m_data.info != null)
            {
                int quality = m_data.GetQuality();
                // A quality of 0 or below hides the frame and clears its sprite.
                m_imgQuality.enabled = quality > 0;
                m_imgQuality.SetSprite(quality > 0 ? ResourceManager.LoadSprite(m_atlasName, m_qualityPrefix + quality) : null);

                m_imgIcon.enabled = true;
                m_imgIcon.SetSprite(ResourceManager.LoadSprite("Icon", m_data.info.Icon));

                //武器类型的稍微倾斜
                if (m_data != null && m_data.info is ConfigItemWeaponLine)
                {
                    m_imgIcon.transform.localEulerAngles = new Vector3(0f, 0f, -15f);
                }
                else
                {
                    // The rotation is reset for non-weapons so that a render which last showed a
                    // weapon is straightened.
                    m_imgIcon.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                }

                // Size type 0 uses the sprite's native size, 2 scales it to fit the rect's first height
                // without enlarging, and any other value leaves the rect as it is.
                if (m_sizeType == 0)
                {
                    m_imgIcon.SetNativeSize();
                }
                else if (m_sizeType == 2 && m_imgIcon.sprite != null)
                {
                    // The target height is captured once from the rect's first height and then
                    // kept, because later passes overwrite sizeDelta.
                    if (m_fitHeight <= 0)
                    {
                        m_fitHeight = m_imgIcon.rectTransform.sizeDelta.y;
                    }
                    // For example, a fit height of 80 with a 200x160 sprite gives a scale of 0.5
                    // and a size of 100x80; a 60x40 sprite gives a scale of 1 and stays 60x40.
                    float sc = Mathf.Min(m_fitHeight / m_imgIcon.sprite.rect.height, 1);
                    m_imgIcon.rectTransform.sizeDelta = new Vector2(m_imgIcon.sprite.rect.width * sc, m_imgIcon.sprite.rect.height * sc);
                }
            }
            else
            {
                // Either null data or data without info hides both images.
                m_imgQuality.enabled = false;
                m_imgIcon.enabled = false;
                m_imgIcon.SetSprite(null);
            }

            if (m_txtName != null)
            {
                // A non-empty overrideName takes precedence over the config display name.
                if (m_data != null && !string.IsNullOrEmpty(m_data.overrideName))
                {
                    m_txtName.text = m_data.overrideName;
                }
                else if (m_data != null && m_data.info != null)
                {
                    m_txtName.text = m_data.info.DispName;
                }
                else
                {
                    m_txtName.text = "";
                }
            }

            if (m_txtNum != null)
            {
                // Shows the count as "X" plus the number, for example "X5", and clears the text
                // when there is no data.
                m_txtNum.text = m_data != null ? "X" + m_data.sdata.item_cnt : "";
            }

            if (m_imgSelected != null)
            {
                m_imgSelected.enabled = (m_data != null && m_data.selected);
            }
        }
    }
}
