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
		NetClient.RegisterHandlers(target);
		if (target is BasePlayModel)
		{
			GamePlayModel = (BasePlayModel)target;
		}
	}

	public void RemoveEvent(object target)
	{
		NetClient.UnregisterHandlers(target);
		if (GamePlayModel == target)
		{
			GamePlayModel = null;
		}
	}
}
