/*
 * InviteFriend entity declaring only its long key, marked with [Key].
 */
using System.ComponentModel.DataAnnotations;

namespace TalvoNor.DatabaseModels
{
    public class InviteFriend
    {
        [Key]
        public long InviteFriendId { get; set; }
    }
}
