/// <summary>
/// Exposes a fight player's current props effect parameters as a read-only property.
/// </summary>
public interface IFightPlayerStatus
{
    PropsEffectParams EffectParam { get; }
}
