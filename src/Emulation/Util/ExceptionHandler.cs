/*
 * Declares a public class whose only member is an empty constructor.
 */
namespace Drarevan.Emulation.Util
{
    public class ExceptionHandler
    {
        public ExceptionHandler()
        { 
            
        }

        
    }
}
