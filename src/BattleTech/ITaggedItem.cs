namespace BattleTech
{
    public interface ITaggedItem { }
}
