/// <summary>
/// Enemy stats and attacks: the fields of BaseClass, with nothing added.
/// </summary>
[System.Serializable]
public class BaseEnemy : BaseClass {
}
