// Stands in for Vectrosity: only the namespace, since the game names no type of it.
namespace Vectrosity
{
	internal class VectrosityStandIn
	{
	}
}
