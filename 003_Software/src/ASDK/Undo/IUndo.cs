using System;

namespace CydaRo.SDK.Undo
{
    /// <summary>
    /// Base Interface for Undo. use this if you are writing an undo to call internals
    /// </summary>
    public interface IUndo
    {
        /// <summary>
        /// Method to undo something
        /// </summary>
        void Undo();

        /// <summary>
        /// Method to redo something
        /// </summary>
        void Redo();

        /// <summary>
        /// Type of undo
        /// </summary>
        AllowUndoType AllowType { get; }

        /// <summary>
        /// Text to display in the edit menu
        /// </summary>
        string MenuText { get; }

        /// <summary>
        /// Method to call to finish an undo
        /// </summary>
        /// <param name="bCommit">Commit the undo</param>
        /// <param name="bRestore">undo changes</param>
        void Finish(bool bCommit, bool bRestore);
    }
}
namespace CydaRo.SDK.Undo
{
    /// <summary>
    /// type of undo to record
    /// </summary>
    public enum AllowUndoType
    {
        /// <summary>
        /// Will commit to the undo history
        /// </summary>
        Commit = 1,

        /// <summary>
        /// Will not commit to the undo history
        /// </summary>
        DontCommit = 0,

        /// <summary>
        /// No undo is recorded
        /// </summary>
        None = 2
    }
}
