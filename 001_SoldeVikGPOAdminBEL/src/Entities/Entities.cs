// The BEL's entity namespace; CloakFormBehaviour imports it, and no entity class lives in it yet.
namespace SoldeVik.GPOAdmin.BEL.Entities
{
}
