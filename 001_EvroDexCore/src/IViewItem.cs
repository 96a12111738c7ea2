namespace EvroDex.Core
{
}
