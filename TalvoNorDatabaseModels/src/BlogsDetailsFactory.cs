/*
 * Wraps a list of Blog entities so they travel as one object.
 */
using System.Collections.Generic;

namespace TalvoNor.DatabaseModels
{
    public class BlogsDetailsFactory
    {
        public List<Blog> BlogsList { get; set; }
    }
}
