/*
 * Empty class with no members and no mapping attributes.
 */
namespace TalvoNor.DatabaseModels
{
    public class UserRegistration
    {
    }
}
