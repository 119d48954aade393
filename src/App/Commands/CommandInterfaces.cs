/*
 * Contracts for commands run by name, commands that can be undone, and objects that save and
 * restore state.
 */
namespace App.Commands
{
    public interface ICommand
    {
        string Name { get; }
        void Do();
    }

    public interface IStateful
    {
        object SaveState();
        void RestoreState(object obj);
    }

    public interface IUndoableCommand : ICommand
    {
        void Undo();
    }
}
