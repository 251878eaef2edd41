/*
 * Adds a printer name and copy count to the per-item export settings.
 */
namespace TORTEZA.Writer
{
   public class CreateParamsForPrinter:CreateParams
    {
       public string PrinterName;
       public int NumberOfCopies;

       public CreateParamsForPrinter()
        {
        }

    }
}
