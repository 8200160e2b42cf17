using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Product;

namespace Ixlalix.UI.Pages
{
    [Route("/productexpired")]
    public partial class ProductExpired
    {
    }
}
