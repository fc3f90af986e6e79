namespace TalvoNor.ResponseModel
{
    /// <summary>
    /// The result the services hand back, serialised: a flag, one message and the data as text.
    /// </summary>
    public class ResponseModel
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
        public string SuccessMessage { get; set; }
        public string Data { get; set; }
    }
}
