/*
 * Tracks a small box around the mouse-down point and switches the view from select to pan mode
 * once the pointer leaves that box while select mode is active. UpdatePanBox stores the box,
 * EnablePanning tests each position against it, and ResetSelectMode tells the caller whether to
 * return to select mode.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;
using DalvaNex.GeoObjects;

namespace DalvaNex
{
    public class Panning
    {
        Size _panSize = new Size(4, 4);
        Rectangle _panBoxFromMouseDown = Rectangle.Empty;
        bool _resetSelectMode = false;


        public Size PanSize
        {
            get { return _panSize; }
        }

        public Rectangle PanBoxFromMouseDown
        {
            get { return _panBoxFromMouseDown; }
        }

        public void UpdatePanBox(PointD pt)
        {
            // Centres the 4x4 box on pt with truncation: pt (100.7, 50.2) gives corner (98, 48).
            _panBoxFromMouseDown = new Rectangle(new Point((int)(pt.X - _panSize.Width / 2), (int)(pt.Y - _panSize.Height / 2)), _panSize);
        }
        public void ResetPanBox()
        {
            _panBoxFromMouseDown = Rectangle.Empty;
        }

        public bool EnablePanning(Point pt)
        {
            // An empty box, after ResetPanBox or before any UpdatePanBox, never triggers panning.
            if (ViewInterface.MouseMode == ViewInterface.eMouseMode.select
                && _panBoxFromMouseDown != Rectangle.Empty
                && !_panBoxFromMouseDown.Contains(pt))
            {
                ViewInterface.SetMouseMode(ViewInterface.eMouseMode.pan);
                _resetSelectMode = true;
                return true;
            }
            _resetSelectMode = false;
            return false;
        }

        public bool ResetSelectMode
        {
            get { return _resetSelectMode; }
            set { _resetSelectMode = value; }
        }

        public Cursor PanCursor
        {
            get { return Cursors.SizeAll; }
        }

    }
}
