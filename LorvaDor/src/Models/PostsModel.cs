/*
 * Wrapper the post views receive as their model, with the posts in Lstposts.
 */
using System.Collections.Generic;

namespace LorvaDor.Models
{
    public class PostsModel
    {
        public List<Post> Lstposts { get; set; }
    }
}
