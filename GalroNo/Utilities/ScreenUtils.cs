/*
 * Picks a screen for the assets window and remembers that window's position and size. On
 * multi-monitor setups it chooses the screen nearest to the one holding the application's main
 * window, preferring the closest facing edge. The static Assets* fields are first computed from
 * that screen by the static initializers. After that, the LocationChanged and SizeChanged handlers
 * that SetAssetsDialogLocation attaches keep them in step with the window. Screen values from
 * Windows Forms are in device pixels, and they are scaled by GetPrimaryScreenScale to give WPF
 * units.
 */
using EllaDex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Forms = System.Windows.Forms;

namespace GalroNo.Utilities
{
    internal class ScreenUtils
    {
        // Position for the assets window
        public static double AssetsTop = GetTopSecondScreen();
        public static double AssetsLeft = GetLeftSecondScreen();
        /// <summary>
        /// Leaves 50 pixels of the target screen's working area before scaling. For example, 1920
        /// px at scale 0.8 gives (1920-50)*0.8 = 1496.
        /// </summary>
        public static double AssetsWidth = GetPrimaryScreenScale() * (GetScreenForDialog().WorkingArea.Width - 50);
        public static double AssetsHeight = GetPrimaryScreenScale() * (GetScreenForDialog().WorkingArea.Height - 50);

        // usually hidden taskbar of windows on top or on the left 
        private const int MARGIN = 25;

        // Find the screen where the dialog window should be fast from distance to current window 
        internal static Forms.Screen GetScreenForDialog()
        {
            // Found from the main window's handle. Windows Forms returns the screen that holds the
            // largest part of that window.
            Forms.Screen currentScreen = GetCurrentScreen();

            // With a single monitor there is no other screen to choose, so the dialog shares the
            // main window's screen.
            if (Forms.SystemInformation.MonitorCount == 1)
                return currentScreen;

            // all screen order by Bound.left and Bound.top
            var allScreensSorted = Forms.Screen.AllScreens
                .OrderBy(s => s.Bounds.Left)
                .ThenBy(s => s.Bounds.Top)
                .ToList();

            // Falls back to the current screen when no other screen qualifies.
            Forms.Screen secondScreen = GetSecondScreen(allScreensSorted, currentScreen);
            if (secondScreen != null)
                return secondScreen;

            return currentScreen;
        }

        internal static Forms.Screen GetCurrentScreen()
        {
            Forms.Screen currentScreen = null;
            AsyncUtils.DispatcherIfNecessary(() =>
            {
                WindowInteropHelper wih = new WindowInteropHelper(Application.Current.MainWindow);
                currentScreen = Forms.Screen.FromHandle(wih.Handle);
            });
            return currentScreen;
        }

        /// <summary>
        /// Distances are gaps between facing edges. For a current screen spanning 0..1920 and a
        /// candidate spanning 1920..3840, hdist = |1920-1920| = 0. The current screen and screens
        /// 400 px wide or less are skipped. Because the comparisons are strict, a tie keeps the
        /// earlier screen in the left-then-top order. When no screen passes the filter, both
        /// results stay currentScreen and that screen is returned.
        /// </summary>
        internal static Forms.Screen GetSecondScreen(List<Forms.Screen> screens, Forms.Screen currentScreen)
        {
            int minDistHorizontal = int.MaxValue;
            int minDistVertical = int.MaxValue;
            Forms.Screen nextHorizontal = currentScreen;
            Forms.Screen nextVertical = currentScreen;

            // Collect all screens left and right
            foreach (Forms.Screen s in screens.Where(sc =>
                        !sc.Equals(currentScreen) && sc.WorkingArea.Width > 400))
            {
                // Screen is left or on top
                int hdist = Math.Min(
                    Math.Abs(currentScreen.Bounds.Right - s.Bounds.Left),
                    Math.Abs(currentScreen.Bounds.Left - s.Bounds.Right));
                int vDist = Math.Min(
                    Math.Abs(currentScreen.Bounds.Top - s.Bounds.Bottom),
                    Math.Abs(currentScreen.Bounds.Bottom - s.Bounds.Top));
                if (hdist < minDistHorizontal)
                {
                    minDistHorizontal = hdist;
                    nextHorizontal = s;
                }
                if (vDist < minDistVertical)
                {
                    minDistVertical = vDist;
                    nextVertical = s;
                }
            }
            if (nextHorizontal != currentScreen)
                return nextHorizontal;

            return nextVertical;
        }

        /// <summary>
        /// Applies the stored values and subscribes to the window, so later moves and resizes are
        /// written back to the static fields. The next window opened through this method then
        /// reopens where the last one was left.
        /// </summary>
        internal static void SetAssetsDialogLocation(Window view)
        {
            view.Top = AssetsTop;
            view.Left = AssetsLeft;
            view.Width = AssetsWidth;
            view.Height = AssetsHeight;

            view.LocationChanged += UpdateAssetsViewLocation;
            view.SizeChanged += UpdateAssetsViewLocation;
        }

        /// <summary>
        /// Senders that are not a Window are ignored.
        /// </summary>
        public static void UpdateAssetsViewLocation(object sender, EventArgs e)
        {
            if (sender is Window w)
            {
                AssetsTop = w.Top;
                AssetsLeft = w.Left;
                AssetsWidth = w.Width;
                AssetsHeight = w.Height;
            }
        }

        /// <summary>
        /// Recomputes only the position from the current screen layout. Width and height keep their
        /// last values.
        /// </summary>
        public static void ResetAssetsViewLocation(Forms.Screen screen)
        {
            AssetsTop = GetTopSecondScreen();
            AssetsLeft = GetLeftSecondScreen();
        }

        // Scale factor of the current screen to convert between WPF and WinForm
        public static double GetPrimaryScreenScale()
        {
            // For example, 1080 px with 125% scaling gives a WPF height of 864 and a scale of 0.8.
            int height = Forms.Screen.PrimaryScreen.Bounds.Height;
            return SystemParameters.PrimaryScreenHeight / height;
        }

        public static double GetTopSecondScreen()
        {
            var mainScreen = GetCurrentScreen().WorkingArea;
            var assetsScreen = GetScreenForDialog().WorkingArea;
            // Example: with a main top of 0, an assets screen top of -1080 and scale 1, diff is
            // 1080 and the result is 25 + (0 - 1080) = -1055.
            int diff = Math.Abs(mainScreen.Top - assetsScreen.Top);
            // The result is offset by MARGIN (scaled) from the top of the target screen. The pixel
            // difference is scaled whether the target lies above or below the main screen.
            return (GetPrimaryScreenScale() * MARGIN)
                + (mainScreen.Top > assetsScreen.Top
                ? (mainScreen.Top - (GetPrimaryScreenScale() * diff))
                : mainScreen.Top + (GetPrimaryScreenScale() * diff));
        }

        /// <summary>
        /// Uses the same computation as GetTopSecondScreen along the horizontal axis. For example,
        /// a main left of 0, a target left of 1920 and scale 0.8 give 20 + 0 + 1536 = 1556.
        /// </summary>
        public static double GetLeftSecondScreen()
        {
            var mainScreen = GetCurrentScreen().WorkingArea;
            var assetsScreen = GetScreenForDialog().WorkingArea;
            int diff = Math.Abs(mainScreen.Left - assetsScreen.Left);
            return (GetPrimaryScreenScale() * MARGIN)
                + (mainScreen.Left > assetsScreen.Left
                ? (mainScreen.Left - (GetPrimaryScreenScale() * diff))
                : mainScreen.Left + (GetPrimaryScreenScale() * diff));
        }
    }
}
