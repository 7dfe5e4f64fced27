// Stand-in for System.Windows.Forms.DataVisualization's Chart, whose Mono build is an empty shell:
// only the members DomainStats uses. It draws plainly: the title, then one bar per point with its label and, where asked, its value.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class NamedList<T> : List<T> where T : INamed
    {
        public T this[string name] { get { return this.First(x => x.Name == name); } }
    }

    public interface INamed { string Name { get; } }

    public class LabelStyle { public double Interval; }

    public class Axis { public LabelStyle LabelStyle = new LabelStyle(); }

    public class ChartArea : INamed
    {
        public string Name { get; set; }
        public Axis AxisX = new Axis();
    }

    public class Legend : INamed
    {
        public string Name { get; set; }
        public string Title;
    }

    public class DataPoint
    {
        public object X;
        public double Y;
    }

    public class DataPointCollection : List<DataPoint>
    {
        /// <summary>
        /// Here AddXY returns nothing and keeps a single Y value, unlike the library's
        /// DataPointCollection.AddXY, which takes several Y values and returns the new point's
        /// index.
        /// </summary>
        public void AddXY(object x, object y) { Add(new DataPoint { X = x, Y = Convert.ToDouble(y) }); }
    }

    public class Series : INamed
    {
        readonly Dictionary<string, string> _custom = new Dictionary<string, string>();
        public string Name { get; set; }
        public bool IsValueShownAsLabel;
        public DataPointCollection Points = new DataPointCollection();
        public string this[string name] { get { return _custom[name]; } set { _custom[name] = value; } }
    }

    public class SeriesCollection : NamedList<Series>
    {
        public Series Add(string name)
        {
            var series = new Series { Name = name };
            Add(series);
            return series;
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        public NamedList<ChartArea> ChartAreas = new NamedList<ChartArea>();
        public NamedList<Legend> Legends = new NamedList<Legend>();
        /// <summary>
        /// Titles are plain strings here, while the library's Chart.Titles is a collection of Title
        /// objects.
        /// </summary>
        public List<string> Titles = new List<string>();
        public SeriesCollection Series = new SeriesCollection();

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(Color.White);
            float top = 4;
            foreach (var title in Titles)
            {
                g.DrawString(title, Font, Brushes.Black, 4, top);
                top += Font.Height + 4;
            }
            var points = Series.SelectMany(s => s.Points.Select(p => new { s, p })).ToList();
            if (points.Count == 0) return;
            double max = Math.Max(1, points.Max(x => x.p.Y));
            float slot = (Width - 8f) / points.Count, baseline = Height - Font.Height - 8, room = baseline - top - Font.Height - 4;
            for (int i = 0; i < points.Count; i++)
            {
                float height = (float)(points[i].p.Y / max * room), left = 4 + i * slot;
                g.FillRectangle(Brushes.SteelBlue, left + slot / 4, baseline - height, slot / 2, height);
                g.DrawString(points[i].p.X.ToString(), Font, Brushes.Black, left + 2, baseline + 4);
                if (points[i].s.IsValueShownAsLabel)
                    g.DrawString(points[i].p.Y.ToString(), Font, Brushes.Black, left + slot / 4, baseline - height - Font.Height);
            }
        }
    }
}
