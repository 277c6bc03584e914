/*
 * Presents a theme as a vertical colour legend in which each brush from the theme becomes a 100 by
 * 20 rectangle stacked below the previous one and labelled from the theme's legend labels. Edits
 * to the min and max limits are checked against cached fields, written back to the theme, and
 * followed by a refresh of the main window's themes. RefreshLegend and ResetLimits pull fresh
 * values from the theme and rebuild the rectangles.
 */
namespace irenewpf.ViewModel
{
    using LordeRel;
    using LordeRel.Themes;
    using GalroNo.ViewModel;
    using IreneMVVMExtensions.Commands;
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    public class LegendViewModel : ViewModelBase
    {
        #region Private Fields

        private Theme _theme;
        private string _minValueLegenda;
        private string _maxValueLegenda;
        private bool _showLimits;
        private MainWindowViewModel _mainWindowViewModel;
        private string _caption;
        #endregion Private Fields

        #region Commands

        /// <summary>
        /// Each read of this property builds a new RelayCommand.
        /// </summary>
        public ICommand ResetLimitsCommand { get { return new RelayCommand(ResetLimits); } }

        #endregion Commands

        #region Ctor

        private void ResetLimits()
        {
            MainWindowViewModel.RefreshThemeLimits();
            UpdateLegend();
        }

        public LegendViewModel(Theme theme, MainWindowViewModel vm)
        {
            // RectItems must exist before Theme is assigned, because the Theme setter runs
            // UpdateLegend, which clears and refills this collection.
            this.RectItems = new ObservableCollection<RectItem>();

            this.Theme = theme ?? throw new ArgumentNullException(nameof(theme));
            _mainWindowViewModel = vm;
        }

        /// <summary>
        /// A legend of the kind of objects named by caption (pipelines, stations).
        /// </summary>
        public LegendViewModel(Theme theme, string caption)
        {
            _caption = caption;
            this.RectItems = new ObservableCollection<RectItem>();

            this.Theme = theme ?? throw new ArgumentNullException(nameof(theme));
        }

        #endregion Ctor

        #region Properties

        public Theme Theme
        {
            get => _theme;
            set
            {
                if (SetProperty(ref _theme, value))
                {
                    UpdateLegend();
                }
            }
        }

        public string Title
        {
            // With caption "Pipelines", name "Pressure" and unit "bar" this yields "Pipelines:
            // Pressure [bar] " with a trailing space; a null caption drops the prefix.
            get => (_caption == null ? "" : _caption + ": ") + _theme.Name + " [" + _theme.LegendaUnit + "] ";
        }

        public string MinValueLegenda
        {
            get => _theme.MinValueLegenda;
            set
            {
                // The change check runs against the cached copy while the getter reads the theme,
                // so the cache decides whether the theme is written and the themes refreshed.
                if (SetProperty(ref _minValueLegenda, value))
                {
                    _theme.MinValueLegenda = value;
                    MainWindowViewModel.RefreshThemes(false, false);
                }
            }
        }

        public string MaxValueLegenda
        {
            get => _theme.MaxValueLegenda;
            set
            {
                if (SetProperty(ref _maxValueLegenda, value))
                {
                    this.Theme.MaxValueLegenda = value;
                    MainWindowViewModel.RefreshThemes(false, false);
                }
            }
        }
        public bool ShowLimits
        {
            get => _showLimits;
            set => SetProperty(ref _showLimits, value);
        }

        public ObservableCollection<RectItem> RectItems { get; }

        #endregion Properties

        #region public methods

        public void RefreshLegend()
        {
            _theme.RefreshLegend();
            // Passing the public property names raises change notifications for MinValueLegenda
            // and MaxValueLegenda after the theme has recomputed its limits.
            SetProperty(ref _minValueLegenda, _theme.MinValueLegenda, nameof(MinValueLegenda));
            SetProperty(ref _maxValueLegenda, _theme.MaxValueLegenda, nameof(MaxValueLegenda));
            this.UpdateLegend();
        }
        #endregion public methods

        #region Private Methods

        private void UpdateLegend()
        {
            this.ShowLimits = _theme.ThemeType != ThemeType.Combinato;
            // The caches are written without notification, so a later set with the same text
            // counts as no change and triggers no refresh.
            _minValueLegenda = _theme.MinValueLegenda;
            _maxValueLegenda = _theme.MaxValueLegenda;
            this.RectItems.Clear();
            double totalHeight = 0.0;
            int iLegenda = 0;
            foreach (Brush brush in this._theme.GetBrushes())
            {
                var r = new RectItem()
                {
                    Fill = (SolidColorBrush)brush,
                    X = 0,
                    Y = totalHeight,
                    Width = 100,
                    Height = 20,
                };
                // Combinato themes hide limits and label each rectangle with the label of the same
                // index while labels remain.
                if (ShowLimits)
                {
                    r.Margin = new Thickness { Left = 0, Top = 0, Bottom = r.Height * -1, Right = 0 };
                    // With limits shown, labels act as boundaries: the pre-increment skips label
                    // 0, so with labels L0 to L3 and three brushes the rectangles get L1, L2 and
                    // L3, and any further brush gets no text.
                    if (this._theme.LegendaLabels.Count > 0 && iLegenda < this._theme.LegendaLabels.Count - 1)
                    {
                        r.TextValue = this._theme.LegendaLabels[++iLegenda];
                    }
                }
                else
                    if (this._theme.LegendaLabels.Count > 0 && iLegenda < this._theme.LegendaLabels.Count)
                    r.TextValue = this._theme.LegendaLabels[iLegenda++];
                this.RectItems.Add(r);
                // Y advances by 20 per rectangle, so positions run 0, 20, 40 and so on.
                totalHeight += r.Height;
            }
        }
        #endregion Private Methods
    }
}
