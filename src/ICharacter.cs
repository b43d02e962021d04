/// <summary>
/// What Character implements; nothing calls through it.
/// </summary>
public interface ICharacter {
}
