/*
 * Runs the IreneUndoRedo edit commands by hand on one subgrid of a Grid, through an IreneService.
 * The edits are adding a pipe, moving a station, changing a property, lengthening the pipe and
 * deleting it. Each command is executed, undone and redone, with the model checked after every
 * step. Later commands work on the pipe that the earlier ones left in place, so the order of the
 * blocks matters.
 */
using System.Collections.Generic;
using IreneServices;
using IreneUndoRedo;
using Xunit;
using ZaldeRex;

namespace Tests.Import
{
    /// <summary>
    /// The UndoRedo stack's constructor registers a WPF key gesture and so can't run here: the
    /// commands are run as the stack runs them (Execute, Undo, then Redo or Execute again).
    /// </summary>
    public class UndoRedoTests
    {
        /// <summary>
        /// Shorthand for a point in the Rd coordinate system.
        /// </summary>
        private static GeoPointD Rd(double x, double y) => new GeoPointD(x, y, eCoordinateSystem.Rd);

        private static void Redo(BaseCommand cmd)
        {
            // A command without a separate redo step is replayed by running Execute again.
            if (cmd.HasRedo)
            {
                cmd.Redo();
            }
            else
            {
                cmd.Execute();
            }
        }

        [Fact]
        public void UndoAndRedoRestoreEachEdit()
        {
            var grid = new Grid();
            var sub = new SubGridBuilder().UseDefaults().Build();
            sub.Parent = grid;
            grid.SubGrids.Add(sub);
            // The commands make their edits to the grid through this service.
            var service = new IreneService(grid, null);
            var pipe = new Pipeline { Parent = sub, Year = 1990, Length_m = 10, Coordinates = new List<GeoPointD> { Rd(0, 0), Rd(10, 0) } };

            var add = new AddVisualCommand(pipe, service, null);
            add.Execute();
            Assert.Contains(pipe, sub.Pipelines);
            add.Undo();
            Assert.DoesNotContain(pipe, sub.Pipelines);
            Redo(add);
            Assert.Contains(pipe, sub.Pipelines);

            var station = new Station { Parent = sub, Position = Rd(0, 0) };
            // The station is added through the service directly, not through a command, so only
            // the move is under test.
            service.Add(station);
            var move = new MoveCommand(station, service, Rd(5, 5));
            move.Execute();
            Assert.Equal(Rd(5, 5), station.Position);
            move.Undo();
            Assert.Equal(Rd(0, 0), station.Position);
            Redo(move);
            Assert.Equal(Rd(5, 5), station.Position);

            pipe.Year = 2000;
            // The new Year is set first and ModifyCommand gets the old value, 1990: undo writes
            // 1990 back and redo restores 2000.
            var modify = new ModifyCommand<Pipeline>(pipe, nameof(Pipeline.Year), 1990);
            modify.Execute();
            modify.Undo();
            Assert.Equal(1990, pipe.Year);
            Redo(modify);
            Assert.Equal(2000, pipe.Year);

            // The command is created before the pipe changes, so undo returns to the 2-point, 10 m
            // pipe and redo to the 3-point, 20 m one.
            var lengthen = new LengthenCommand(pipe, service);
            pipe.Coordinates = new List<GeoPointD> { Rd(0, 0), Rd(10, 0), Rd(20, 0) };
            pipe.Length_m = 20;
            lengthen.Execute();
            Assert.Equal(3, pipe.Coordinates.Count);
            lengthen.Undo();
            Assert.Equal(2, pipe.Coordinates.Count);
            Assert.Equal(10, pipe.Length_m);
            Redo(lengthen);
            Assert.Equal(3, pipe.Coordinates.Count);
            Assert.Equal(20, pipe.Length_m);

            var delete = new DeleteVisualCommand(pipe, service, null);
            // The delete acts on the pipe the add command put back and the lengthen command left
            // at three points.
            delete.Execute();
            Assert.DoesNotContain(pipe, sub.Pipelines);
            delete.Undo();
            Assert.Contains(pipe, sub.Pipelines);
            Redo(delete);
            Assert.DoesNotContain(pipe, sub.Pipelines);
        }
    }
}
