using System;

/// <summary>
/// Marks a handler of the reply with this message id; the network client calls it, by its
/// Toc_typ_key name, with the decoded toc object.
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
