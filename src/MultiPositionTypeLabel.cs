/// <summary>
/// Enumerates three labeled modes, numbered from zero in declaration order.
/// </summary>
public enum MultiPositionTypeLabel
{
    Simple_Mode,
    Large_Mode,
    MultiPosition_Mode
}
