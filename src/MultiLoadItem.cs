using System;
using System.Collections.Generic;

/// <summary>
/// A batch of resources that ResourceManager loads one after another.
/// </summary>
public class MultiLoadItem
{
    public Queue<ResourceItem> items = new Queue<ResourceItem>();
    public Action<ResourceItem> eachCallBack;
    public Action completeCallBack;
}
