// Stand-in for the host IDE platform: the arguments of a refactoring run handed to the objects it touches.
using System;

namespace _3S.ElreVia.Refactoring
{
    public class RefactoringExecutionPerformerEventArgs : EventArgs
    {
    }
}
