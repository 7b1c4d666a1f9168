using System.Windows.Forms;

namespace Garleza.Utilities
{
}
