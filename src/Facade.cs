/// <summary>
/// Registers objects' instance message handlers (Toc_*) with NetClient, and keeps the play model
/// of the current match: the last BasePlayModel that registered.
/// </summary>
public class Facade
{
	private static Facade s_instance = new Facade();

	public static Facade Instance
	{
		get { return s_instance; }
	}

	public BasePlayModel GamePlayModel { get; private set; }

	public void RegisterEvent(object target)
	{
		NetHandlerRegistry.Register(target);
		if (target is BasePlayModel)
		{
			GamePlayModel = (BasePlayModel)target;
		}
	}

	public void RemoveEvent(object target)
	{
		NetHandlerRegistry.Unregister(target);
		if (GamePlayModel == target)
		{
			GamePlayModel = null;
		}
	}
}
