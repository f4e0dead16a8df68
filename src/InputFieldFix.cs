/*
 * Wraps an InputField on the same GameObject, which Awake requires. Value changes are mirrored
 * into the visible text component and remembered. At end-edit the text is replaced by a remembered
 * value chosen by how recently it last changed, and that value goes to onEndEdit subscribers.
 * Writes through the text property wait until LateUpdate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InputFieldFix : MonoBehaviour
{
    private InputField inputField;
    private float lastValueChangeTime;
    private Action<string> endEditHandler;
    private string pendingText;
    
    public string text
    {
        get
        {
            if (inputField != null)
            {
                return inputField.text;
            }
            return null;
        }
        set
        {
            // Deferred: the getter returns the old text until LateUpdate applies this, and
            // assigning null cancels a pending write.
            pendingText = value;
        }
    }
    
    public event Action<string> onEndEdit
    {
        add
        {
            endEditHandler += value;
        }
        remove
        {
            endEditHandler -= value;
        }
    }
    
    private void Awake()
    {
        inputField = GetComponent<InputField>();
        inputField.onEndEdit.AddListener(OnInputEndEdit);
        inputField.onValueChange.AddListener(OnInputValueChange);
    }

    private void LateUpdate()
    {
        if (pendingText != null)
        {
            inputField.text = pendingText;
            pendingText = null;
        }
    }
    
    private void OnInputEndEdit(string a)
    {
        // An end-edit within three frame times of the last change uses the last non-empty value,
        // so an empty value just before it is dropped. At 60 fps that window is 0.05 s.
        var text = (Time.time - lastValueChangeTime < 3 * Time.deltaTime) ? lastNonEmptyText : lastText;
        inputField.text = inputField.textComponent.text = text;
        if (endEditHandler != null) endEditHandler(text);
    }
    
    private string lastNonEmptyText = "";
    private string lastText = "";

    private void OnInputValueChange(string a)
    {
        if (a != "") lastNonEmptyText = a;
        lastText = a;
        inputField.text = inputField.textComponent.text = a;
        lastValueChangeTime = Time.time;
    }
}
