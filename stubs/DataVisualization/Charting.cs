// Stands in for System.Web.DataVisualization, which Mono lacks: the part of its chart that
// System.Web.Helpers refers to. It draws plain columns and titles with System.Drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;
using System.Xml;
using WebMatrix.Data;

namespace System.Web.UI.DataVisualization.Charting
{
    public enum ChartImageFormat { Jpeg, Png, Bmp, Tiff, Gif }
    public enum SeriesChartType { Column }
    public enum PointSortOrder { }
    public enum SerializationContents { }
    public enum RenderType { }

    public class ChartElement : IDisposable
    {
        public void Dispose() { }
    }

    public class ChartNamedElement : ChartElement
    {
        public string Name { get; set; }
    }

    public class DataPointCustomProperties : ChartNamedElement
    {
        public string AxisLabel { get; set; }
    }

    public class Axis
    {
        public string Title { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
    }

    public class ChartArea : ChartNamedElement
    {
        public ChartArea(string name) => Name = name;
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
    }

    public class Legend : ChartNamedElement
    {
        public string Title { get; set; }
    }

    public class Title : ChartNamedElement
    {
        public string Text { get; set; }
    }

    // Each point is its x label and its y value.
    public class DataPointCollection : Collection<KeyValuePair<string, double>>
    {
        /// <summary>
        /// This stub refuses binding by x and y values with NotSupportedException, whereas the
        /// library's chart fills its points from them.
        /// </summary>
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues) => throw new NotSupportedException();
        public void DataBindXY(IEnumerable xValue, string xField, IEnumerable yValue, string yFields) => throw new NotSupportedException();
    }

    public class Series : DataPointCustomProperties
    {
        public string ChartArea { get; set; }
        public SeriesChartType ChartType { get; set; }
        public string Legend { get; set; }
        public int MarkerStep { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class ChartAreaCollection : Collection<ChartArea> { }
    public class LegendCollection : Collection<Legend> { }
    public class SeriesCollection : Collection<Series> { }
    public class TitleCollection : Collection<Title> { }

    public class ChartSerializer
    {
        public SerializationContents Content { get; set; }
        public string SerializableContent { get; set; }
        public bool IsTemplateMode { get; set; }
        public bool IsResetWhenLoading { get; set; }
        public void Load(XmlReader reader) => throw new NotSupportedException();
    }

    public class Chart : WebControl
    {
        public ChartSerializer Serializer { get; } = new ChartSerializer();
        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public LegendCollection Legends { get; } = new LegendCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public TitleCollection Titles { get; } = new TitleCollection();
        public RenderType RenderType { get; set; }

        // A series for each column but xField, named after it, with a point for each row.
        public void DataBindTable(IEnumerable dataSource, string xField)
        {
            foreach (DynamicRecord row in dataSource)
            {
                foreach (var column in row.Columns.Where(c => c != xField))
                {
                    var series = Series.FirstOrDefault(s => s.Name == column);
                    if (series == null)
                    {
                        Series.Add(series = new Series { Name = column });
                    }
                    series.Points.Add(new KeyValuePair<string, double>(Convert.ToString(row[xField]), Convert.ToDouble(row[column])));
                }
            }
        }

        /// <summary>
        /// Cross-table binding, saving to a file and saving as XML all throw NotSupportedException
        /// in this stub.
        /// </summary>
        public void DataBindCrossTable(IEnumerable dataSource, string seriesGroupByField, string xField, string yFields, string otherFields, PointSortOrder sortingOrder) => throw new NotSupportedException();
        public void SaveImage(string imageFileName, ChartImageFormat format) => throw new NotSupportedException();
        public void SaveXml(string name) => throw new NotSupportedException();

        // The titles, then a column for each point with its label under it and its value over it.
        public void SaveImage(Stream imageStream, ChartImageFormat format)
        {
            // Chart type, chart areas, axes and legends are ignored here: every point of every
            // series becomes one column scaled to the largest value, unlike the library's full
            // rendering.
            int width = (int)Width.Value, height = (int)Height.Value;
            var points = Series.SelectMany(s => s.Points).ToList();
            double max = points.Select(p => p.Value).DefaultIfEmpty().Max();
            using (var image = new Bitmap(width, height))
            using (var graphics = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
            {
                graphics.Clear(Color.White);
                float top = 10;
                foreach (var title in Titles)
                {
                    graphics.DrawString(title.Text, font, Brushes.Black, (width - graphics.MeasureString(title.Text, font).Width) / 2, top);
                    top += font.Height * 1.5f;
                }
                float slot = (float)width / Math.Max(points.Count, 1), bottom = height - 2.5f * font.Height, room = bottom - top - font.Height;
                for (int i = 0; i < points.Count; i++)
                {
                    float x = i * slot, column = max > 0 ? (float)(points[i].Value / max * room) : 0;
                    graphics.FillRectangle(Brushes.SteelBlue, x + slot / 4, bottom - column, slot / 2, column);
                    graphics.DrawString(points[i].Value.ToString(), font, Brushes.Black, x + slot / 4, bottom - column - font.Height);
                    graphics.DrawString(points[i].Key, font, Brushes.Black, new RectangleF(x + slot / 8, bottom + 2, slot * 3 / 4, 2 * font.Height));
                }
                image.Save(imageStream, (ImageFormat)typeof(ImageFormat).GetProperty(format.ToString()).GetValue(null));
            }
        }
    }
}
