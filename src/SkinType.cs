/// <summary>
/// Two skin kinds, Premium as zero and Veteran as one.
/// </summary>
public enum SkinType
{
 Premium,
 Veteran
}
