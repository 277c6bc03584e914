using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalvaNex.Validators;

namespace DalvaNex
{
    /// <summary>
    /// Lists the findings of a check of the open grid, fresh each time the window is shown or
    /// Refresh is pressed; a double click zooms the map to the finding's position. The window is
    /// made once and hidden, not disposed, when closed.
    /// </summary>
    public abstract class ErrorListForm : SubForm
    {
        private readonly ListView errorsListView = new ListView
        {
            Dock = DockStyle.Fill,
            View = View.Details,
            FullRowSelect = true,
            MultiSelect = false
        };
        private readonly ImageList severityImages = new ImageList();

        protected ErrorListForm(string title)
        {
            Text = title;
            ClientSize = new Size(620, 360);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            errorsListView.Columns.Add("Severity", 90);
            errorsListView.Columns.Add("Message", 500);
            errorsListView.SmallImageList = severityImages;
            foreach (GridErrorLevel level in Enum.GetValues(typeof(GridErrorLevel)))
            {
                using (Icon icon = new GridError(level, string.Empty).Icon)
                {
                    severityImages.Images.Add(level.ToString(), icon.ToBitmap());
                }
            }
            Button refreshButton = new Button { Text = "Refresh", AutoSize = true, MinimumSize = new Size(80, 0) };
            Button closeButton = new Button { Text = "Close", AutoSize = true, MinimumSize = new Size(80, 0) };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            buttons.Controls.Add(closeButton);
            buttons.Controls.Add(refreshButton);
            Controls.Add(errorsListView);
            Controls.Add(buttons);
            refreshButton.Click += (s, e) => FillList();
            closeButton.Click += (s, e) => Hide();
            VisibleChanged += (s, e) => { if (Visible) FillList(); };
            errorsListView.DoubleClick += errorsListView_DoubleClick;
        }

        /// <summary>
        /// Runs the check on the grid.
        /// </summary>
        protected abstract IList<GridError> Check(Grid grid);

        private void FillList()
        {
            errorsListView.Items.Clear();
            if (ViewInterface.MyGrid == null) return;
            Cursor = Cursors.WaitCursor;
            try
            {
                foreach (GridError error in Check(ViewInterface.MyGrid))
                {
                    errorsListView.Items.Add(new ListViewItem(new[] { error.Severity.ToString(), error.Message }, error.Severity.ToString()) { Tag = error });
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void errorsListView_DoubleClick(object sender, EventArgs e)
        {
            if (errorsListView.SelectedItems.Count == 0) return;
            GridError error = (GridError)errorsListView.SelectedItems[0].Tag;
            if (error.Location != null && !error.Location.IsInvalid)
            {
                ViewInterface.ZoomTo(error.Location);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The one instance is shown again later, so a user's close only hides it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }

    /// <summary>
    /// The grid check: findings in the grid's data that stop or weaken a calculation.
    /// </summary>
    public class frmNetControle : ErrorListForm
    {
        public frmNetControle() : base("Grid check")
        {
        }

        protected override IList<GridError> Check(Grid grid)
        {
            return GridValidator.CheckGrid(grid, true);
        }
    }

    /// <summary>
    /// The result check: findings in the results of the last capacity calculation.
    /// </summary>
    public class frmResultaatControle : ErrorListForm
    {
        public frmResultaatControle() : base("Result check")
        {
        }

        protected override IList<GridError> Check(Grid grid)
        {
            return CalcResultValidator.CheckCapaResults(grid);
        }
    }
}
