/*
 * Renders one stat row from a PropRenderInfo: a name, a bar filled by the base value read as a
 * percentage, and text showing the base value followed by a green bonus. When the bar is hidden,
 * the text is moved to x 125; otherwise it goes back to its Awake position, so a reused row lays
 * out correctly.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRenderHeroProp : ItemRender {
    private Text m_txtName;
    private Image m_pgBar;
    private Image m_pgbarValue;
    private Text m_txtValue;
    private float m_addValueStartX;

    public override void Awake () {
        m_txtName = m_tran.Find( "txtName" ).GetComponent<Text>();
        m_pgBar = m_tran.Find( "pgbar" ).GetComponent<Image>();
        m_pgbarValue = m_tran.Find( "pgbar/value" ).GetComponent<Image>();
        m_txtValue = m_tran.Find( "txtValue" ).GetComponent<Text>();
        // Stores the designed x position of the value text so it can be restored after a row with
        // a hidden bar has moved it.
        m_addValueStartX = m_txtValue.rectTransform.anchoredPosition.x;
    }

    protected override void OnSetData ( object data ) {
        var info = data as PropRenderInfo;
        // A row whose base plus bonus is about zero is hidden completely.
        if ( info == null || Mathf.Approximately( info.value + info.valueAdd, 0 ) ) {
            this.gameObject.TrySetActive( false );
            return;
        }

        m_pgBar.gameObject.TrySetActive( !info.hidePgBar );
        var pos = m_txtValue.rectTransform.anchoredPosition;
        m_txtValue.rectTransform.anchoredPosition = info.hidePgBar ? new Vector2( 125, pos.y ) : new Vector2( m_addValueStartX, pos.y );
        float pgbarMaxWidth = m_pgBar.rectTransform.sizeDelta.x - 4;

        this.gameObject.TrySetActive( true );
        m_txtName.text = info.name;
        // The fill is the value divided by 100, clamped to 0..1, times the bar width minus 4. For
        // example, 50 on a bar 204 wide fills 100.
        m_pgbarValue.rectTransform.sizeDelta = new Vector2( Mathf.Clamp( info.value / 100f, 0, 1 ) * pgbarMaxWidth, m_pgbarValue.rectTransform.sizeDelta.y );

        string valueStr = "";
        if (info.value > 0) {
            // Leading sign characters are trimmed from the format for the base value, so "+0.#"
            // shows 12.5 rather than +12.5. A base value of zero or less is left out.
            valueStr += info.value.ToString( info.format != null ? info.format.TrimStart( new char[2] { '+', '-' } ) : "0.#" ) + ( info.isPercent ? "%" : "" );
        }
        valueStr = ExtendFuncHelper.Tab( valueStr, 4 );
        if (info.valueAdd > 0) {
            valueStr += "<color='#00FF00'>" + info.valueAdd.ToString( info.format ?? "0.#" ) + ( info.isPercent ? "%" : "" ) + "</color>";
        }

        m_txtValue.text = valueStr;
    }
}
