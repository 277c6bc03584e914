/*
 * Keeps text labels for display objects in two concurrent maps and draws those whose world bounds
 * intersect the current view. Add puts an object's first label in the primary map and its second
 * in the secondary map, and drops any later ones. UpdateList clears both maps and then rebuilds
 * them through Add. UpdateLayer gathers visible labels from both maps, primary first, and passes
 * them to DrawBitmap unless cancellation was requested.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZaldeRex;

namespace LordeRel.Layers
{
	public class TextLayer : AbstractLayer
	{
		private readonly string _layerName;
		public int LabelsCount
		{
			get
			{
				return _labels.Count;
			}
		}

		private readonly ConcurrentDictionary<IIreneObject, VisualText> _labels = new();
		private readonly ConcurrentDictionary<IIreneObject, VisualText> _secondLabels = new();
		public double MinimumFontSizeFactor = 2.0;

		public TextLayer(bool isActive, string layerName) : base(null, isActive)
		{
			_layerName = layerName;
		}

		public Task UpdateList(IList<ValueItem> labels)
		{
			_labels.Clear();
			_secondLabels.Clear();
			foreach (var label in labels)
			{
				Add(label);
			}
			return Task.CompletedTask;
		}

		public override void Clear()
		{
			base.Clear();
			_labels.Clear();
			_secondLabels.Clear();
		}

		public double MinimumFontSize()
		{
			// Scales the current meters per pixel by the factor, so with the default 2.0 and 0.5
			// meters per pixel the minimum is 1.0.
			return DrawUtils.MetersPerPixel() * MinimumFontSizeFactor;
		}

		public void Add(ValueItem item)
		{

			var visualText = new VisualText(_layerName, item);
			if (!_labels.TryAdd(item.Instance, visualText))
			{
				_secondLabels.TryAdd(item.Instance, visualText);
			}
		}

		public sealed override bool Remove(IIreneObject item)
		{
			_labels.TryRemove(item, out _);
			_secondLabels.TryRemove(item, out _);
			// Reports true even when the object was in neither map.
			return true;
		}

		public async override Task UpdateLayer(bool show, CancellationToken token)
		{
			var ft = (from v in _labels where v.Value.WorldBounds.IntersectsWith(IreneDraw.ViewBounds) select v.Value).OfType<IreneDrawingVisual>().ToList();
			var st = (from v in _secondLabels where v.Value.WorldBounds.IntersectsWith(IreneDraw.ViewBounds) select v.Value).OfType<IreneDrawingVisual>().ToList();
			ft.AddRange(st);
			if(token.IsCancellationRequested)
			{
				return;
			}
			await DrawBitmap(ft, show, token).ConfigureAwait(false);
		}
	}
}
