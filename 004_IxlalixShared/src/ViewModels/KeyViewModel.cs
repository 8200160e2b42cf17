/*
 * Reuses TableFieldView unchanged; the constructor only calls the base.
 */
namespace Ixlalix.Shared.ViewModels
{
	public class KeyViewModel : TableFieldView
	{
        public KeyViewModel() : base()
        {
        }
	}
}
