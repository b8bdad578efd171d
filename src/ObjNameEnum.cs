/// <summary>
/// Names of effect objects; GermDrop passes ConfettiBlastRed_Name to FileManager.GetEffect.
/// </summary>
public class ObjNameEnum
{
    public const string ConfettiBlastRed_Name = "ConfettiBlastRed";
    public const string Bossexplosion_Name = "Bossexplosion";

}
