using System.Windows.Forms;

namespace Garleza.Utilities
{
}

namespace Garleza.Utilities.Exceptions
{
}
