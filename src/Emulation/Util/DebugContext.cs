#if DEBUG

namespace  Drarevan.Emulation.Util
{
    public class DebugContext
    {
        private string _OutputFolder;
     
        public DebugContext()
        {
            
        }
    }
}
#endif
