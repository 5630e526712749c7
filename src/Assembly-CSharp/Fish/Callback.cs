/*
 * Declares Callback, a parameterless void delegate, in namespace Uween.
 */
namespace Uween
{
    public delegate void Callback();
}
