/// <summary>
/// Shared shapes of the battle messages: the drop entry carried by the drop replies.
/// </summary>
public static class tos_opts
{
    public class drop_item : p_drop_item_toc
    {
        public int id;
        public double time;
    }
}
