namespace ZALDATIX.ERP.Model.DTO.Sage
{
    // Named by the service contracts; this client neither reads nor fills them.
    public class P_REGLEMENT
    {
    }

    public class SAGECheck_Equilibre
    {
    }

    public class SAGECheck_Ventilation
    {
    }
}
