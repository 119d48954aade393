/*
 * Declares a parameterless void delegate used as a callback.
 */
namespace App.Views
{
    public delegate void Callback();
}
