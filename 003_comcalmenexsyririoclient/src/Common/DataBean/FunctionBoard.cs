namespace com.calmenex.syririo.client.Common.DataBean
{
    /// <summary>
    /// A link of the function board.
    /// </summary>
    public class FunctionBoard
    {
        public string FunctionID { get; set; }
        public string FunctionName { get; set; }
        public string OpenURL { get; set; }
        public string FunctionIconName { get; set; }
    }
}
