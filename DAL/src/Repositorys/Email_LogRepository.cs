using DAL.Interfaces;

namespace DAL.Repositorys
{
    /// <summary>
    /// Dependente de Interface IEmail_Log
    /// </summary>
    public class Email_LogRepository : Repository<Entity.Email_Log>, IEmail_Log
    {
    }
}
