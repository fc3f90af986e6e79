namespace LorvaDor.Models
{
    public class SubAdmin
    {
    }
}
