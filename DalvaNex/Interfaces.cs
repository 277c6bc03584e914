using System.ComponentModel;

namespace DalvaNex
{
    /// <summary>
    /// Gives a copy for the undo history that refers back to the live object.
    /// </summary>
    public interface IUndoClone<T>
    {
        T UndoClone();
    }

    /// <summary>
    /// An undo copy swaps its state with the live object it refers to; a second call swaps back.
    /// </summary>
    public interface IRestore
    {
        void Restore();
    }

    /// <summary>
    /// Raised when a value that the calculation uses changes, so results can be cleared.
    /// </summary>
    public interface ICalculationPropertyChanged
    {
        event PropertyChangedEventHandler CalculationPropertyChanged;
    }

    /// <summary>
    /// Edit transactions of the map objects: EndEdit records the change for undo.
    /// </summary>
    public interface IMyEditableObject
    {
        void BeginEdit();
        void EndEdit();
        void CancelEdit();
    }

    public enum eDigitizeType
    {
        Nothing,
        Pipeline,
        Station,
        Valve,
        Compressor,
        ProfileConsumer,
        Supplier,
        NodeConsumer,
        HeightNode,
        PostIt
    }

    public enum eLinePosition
    {
        Collinear,
        Parallel,
        Intersect,
        IntersectA,
        IntersectB,
        IntersectOutside
    }

    public enum eDesignResult
    {
        DesignOk,
        Aborted,
        NoSolution,
        NoN1Solution,
        NoDesignDiameters,
        NoDesignPipes,
        NoProjectedPipes
    }
}

namespace DalvaNex.IreneObjects
{
    public interface IToolTip
    {
        string ToolTip();
    }
}

namespace DalvaNex.Validators
{
    public enum GridErrorLevel
    {
        Error,
        Warning,
        Remark
    }
}
