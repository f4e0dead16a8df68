using System;

/// <summary>
/// Marks a handler of the reply with this message id; NetClient calls it with the decoded toc
/// object, like the Toc_typ_key methods found by name.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class MessageHandlerAttribute : Attribute
{
    public int Id;

    public MessageHandlerAttribute(int id)
    {
        Id = id;
    }
}
