/// <summary>
/// How FSoundDef picks the next sound: in order (the default), weighted random, weighted random
/// without repeating the last one, or a shuffled order (made once, or again after each full pass).
/// </summary>
public enum FSoundDefPlayMode
{
    Sequence,
    Random,
    RandomNoRepeat,
    Shuffle,
    ShuffleWhenFinish,
}
