/*
 * Pairs a user name with the email address that SendMail adds as a recipient.
 */
namespace SoldeVik.GPOAdmin.Common.Scheduler
{
   public class UserMailInfo
    {
       public UserMailInfo(string _userName, string _mailId)
       {
           UserName = _userName;
           EmailID = _mailId;
       }
       public string UserName
       { get;set; }

       public string EmailID
       { get; set; }
    }
}
