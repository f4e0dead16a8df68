/*
 * Renders one chip attribute row with a name, the current value and, when a strengthen amount is
 * present, an arrow plus the value after strengthening. Both values are formatted with the same
 * pattern, taken from the attribute's config line, which is looked up by id.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRenderChipStrengthen : ItemRender {
    private Text m_propName;
    private Text m_propValue;
    private Image m_propUpValueArrow;
    private Text m_propUpValue;

    public override void Awake () {
        m_propName = m_tran.Find( "txtName" ).GetComponent<Text>();
        m_propValue = m_tran.Find( "txtValue" ).GetComponent<Text>();
        m_propUpValueArrow = m_tran.Find( "imgTriangle" ).GetComponent<Image>();
        m_propUpValue = m_tran.Find( "txtValueNew" ).GetComponent<Text>();
    }

    protected override void OnSetData ( object data ) {
        var info = data as ItemRenderChipStrengthenInfo;
        if ( info == null ) {
            this.gameObject.TrySetActive( false );
            return;
        }
        this.gameObject.TrySetActive( true );

        var config = ConfigManager.GetConfig<ConfigChipAttr>().GetLine( info.prop.id );
        // DispName holds a label and a format pattern separated by a space. The first piece
        // becomes the name text, and the second is the string.Format pattern for both values.
        var names = config.DispName.Split(' ');
        m_propName.text = names[0];
        // The value is scaled by DispFactor and shown as an absolute number, so a value of -0.05
        // with factor 100 is formatted as 5.
        m_propValue.text = string.Format( names[1], Mathf.Abs( info.prop.value * config.DispFactor ) );
        // A strengthen amount that is approximately zero hides both the arrow and the new value.
        if ( !Mathf.Approximately( info.valueStrengthen, 0 ) ) {
            m_propUpValueArrow.enabled = true;
            m_propUpValue.enabled = true;
            m_propUpValue.text = string.Format( names[1], Mathf.Abs( ( info.prop.value + info.valueStrengthen ) * config.DispFactor ) );
        } else {
            m_propUpValueArrow.enabled = false;
            m_propUpValue.enabled = false;
        }
    }
}

/// <summary>
/// valueStrengthen is added to prop.value before scaling to give the previewed value.
/// </summary>
public class ItemRenderChipStrengthenInfo {
    public p_chip_attr prop;
    public float valueStrengthen;
}
