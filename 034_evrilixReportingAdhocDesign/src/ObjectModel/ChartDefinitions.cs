/*
 * Models the chart part of a chart project and maps each chart's settings to one LlChartType
 * value. Every chart has a source table path, X and Y axes and a list of auto filters. Three-axis
 * charts add either a Z axis or a set of row definitions. Identifier extraction walks down this
 * tree into one shared list, going from the table path through the axes and filters to the rows.
 * The chart type depends only on the subtype and flags, and unsupported combinations throw instead
 * of falling back to another type.
 */
using System;
using System.Collections.Generic;
using evrilix.Reporting.AdhocDesign.Utils;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public abstract class ChartDefinition : IContainsUsedIdentifiers
	{
		public string SourceTablePath { get; set; }
		public AxisDefinitionX AxisX { get; set; }
		public AxisDefinitionY AxisY { get; set; }
		public List<AutoFilterDefinition> AutoFilterDefinitions { get; set; }

		public abstract LlChartType GetLlChartType();

		/// <summary>
		/// Requires SourceTablePath and AutoFilterDefinitions to be non-null, since both are used
		/// without a check. A missing X or Y axis is skipped.
		/// </summary>
		public virtual void ExtractUsedIdentifiers(IUsedIdentifierList result)
		{
			// The path is parsed into its chain of elements on every call. Each table along the
			// chain is recorded, not just the last one.
			TablePathElement.CreateFromSourceTablePath(this.SourceTablePath).ExtractUsedIdentifiers(result);

			this.AxisX?.ExtractUsedIdentifiers(result);
			this.AxisY?.ExtractUsedIdentifiers(result);
			foreach (var autoFilter in this.AutoFilterDefinitions)
				autoFilter.ExtractUsedIdentifiers(result);
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public abstract class ThreeAxisChartDefinitionBase : ChartDefinition
	{
		public AxisDefinitionZ AxisZ { get; set; }
		public bool UseRowDefinitionsForZ { get; set; }
		public List<RowDefinition> RowDefinitions { get; set; }

		public override void ExtractUsedIdentifiers(IUsedIdentifierList result)
		{
			base.ExtractUsedIdentifiers(result);

			// Only one source of Z values is recorded. With the flag set, each row definition's
			// content counts and AxisZ is ignored even if it is set. Otherwise the Z axis is used
			// and RowDefinitions may be null.
			if (this.UseRowDefinitionsForZ)
			{
				foreach (var rowDef in this.RowDefinitions)
					rowDef.ExtractUsedIdentifiers(result);
			}
			else
			{
				this.AxisZ?.ExtractUsedIdentifiers(result);
			}
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class RowDefinition : IContainsUsedIdentifiers
	{
		public string Caption { get; set; }
		public string Content { get; set; }
		[EnumDataType(typeof(ChartAggregateFunctions))]
		public ChartAggregateFunctions Aggregate { get; set; }

		public void ExtractUsedIdentifiers(IUsedIdentifierList result)
		{
			// Content is passed on as one already joined identifier, unlike filters, which join
			// Table and Column.
			result.DefineUsedIdentifier(this.Content);
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public abstract class AxisDefinition : IContainsUsedIdentifiers
	{
		public string Content { get; set; }
		public string Label { get; set; }

		public void ExtractUsedIdentifiers(IUsedIdentifierList result)
		{
			result.DefineUsedIdentifier(this.Content);
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class AxisDefinitionX : AxisDefinition
	{
		[EnumDataType(typeof(GroupingFunctions))]
		public GroupingFunctions GroupingFunction { get; set; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class AxisDefinitionY : AxisDefinition
	{
		/// <summary>
		/// The validation attribute names ChartAggregateFunctions, the same enum type as the
		/// property.
		/// </summary>
		[EnumDataType(typeof(ChartAggregateFunctions))]
		public ChartAggregateFunctions AggregateFunction { get; set; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class AxisDefinitionZ : AxisDefinition
	{
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class PieChartDefinition : ChartDefinition
	{
		public int MinimumShare { get; set; }
		public int ExplosionDistance { get; set; }
		public bool SegmentLabelPercent { get; set; }
		public bool Enable3D { get; set; }
		public bool EnableDonut { get; set; }

		public override LlChartType GetLlChartType()
		{
			// Two flags give four types: 3D donut, 3D plain, 2D donut and 2D plain. The other pie
			// settings do not affect the type.
			if (this.Enable3D)
				return this.EnableDonut ? LlChartType.Chart3D_PieDonut : LlChartType.Pie3D;
			else
				return this.EnableDonut ? LlChartType.ChartPieDonut : LlChartType.Chart2D_Pie;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class FunnelChartDefinition : ChartDefinition
	{
		public int ExplosionDistance { get; set; }
		public bool SegmentLabelPercent { get; set; }
		public bool HorizontalDirection { get; set; }
		public bool UseLightEffect { get; set; }

		public override LlChartType GetLlChartType()
		{
			// Only the direction selects the type; the other funnel settings do not affect it.
			if (this.HorizontalDirection)
				return LlChartType.FunnelHorizontal;
			return LlChartType.Funnel;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public abstract class StandardThreeAxisChartDefinition : ThreeAxisChartDefinitionBase
	{
		/// <summary>
		/// This subtype is shared by line, bar, area, radar and tree map charts. Each subclass
		/// accepts a different subset and throws for values outside its switch.
		/// </summary>
		[EnumDataType(typeof(LineBarAreaChartSubTypes))]
		public LineBarAreaChartSubTypes SubType { get; set; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class LineChartDefinition : StandardThreeAxisChartDefinition
	{
		public override LlChartType GetLlChartType()
		{
			// Line charts accept four subtypes; Clustered falls to the default branch and throws.
			switch (this.SubType)
			{
				case LineBarAreaChartSubTypes.Simple: return LlChartType.LineX;
				case LineBarAreaChartSubTypes.MultiRow: return LlChartType.LineMultiX;
				case LineBarAreaChartSubTypes.Stacked: return LlChartType.LineStackedX;
				case LineBarAreaChartSubTypes.Relative: return LlChartType.LineRelativeX;
				default: throw new NotImplementedException("Cannot get LlChartType of LineChartDefinition for unknown chart subtype: " + this.SubType.ToString());
			}
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class BarChartDefinition : StandardThreeAxisChartDefinition
	{
		public bool Enable3D { get; set; }
		public bool HorizontalDirection { get; set; }

		public override LlChartType GetLlChartType()
		{
			switch (this.SubType)
			{
				// Every subtype but MultiRow works in both 2D and 3D. MultiRow in 2D throws
				// ArgumentException, and Relative in 2D maps to the stacked-100 type rather than a
				// relative one.
				case LineBarAreaChartSubTypes.Simple: return this.Enable3D ? LlChartType.Bar3D_Simple : LlChartType.Bar2D_Simple;
				case LineBarAreaChartSubTypes.MultiRow: if (this.Enable3D) return LlChartType.Bar3D_MultiRow; else throw new ArgumentException("MultiRow subtype is not available for 2D bar chart!");
				case LineBarAreaChartSubTypes.Stacked: return this.Enable3D ? LlChartType.Bar3D_Stacked : LlChartType.Bar2D_Stacked;
				case LineBarAreaChartSubTypes.Relative: return this.Enable3D ? LlChartType.Bar3D_Relative : LlChartType.Bar2D_Stacked100;
				case LineBarAreaChartSubTypes.Clustered: return this.Enable3D ? LlChartType.Bar3D_Clustered : LlChartType.Bar2D_Clustered;
				default: throw new NotImplementedException("Cannot get LlChartType of BarChartDefinition for unknown chart subtype: " + this.SubType.ToString());
			}
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class AreaChartDefinition : LineChartDefinition
	{
		/// <summary>
		/// Area charts inherit from the line chart, so a type check for LineChartDefinition also
		/// matches them. This override replaces the line mapping and rejects MultiRow and
		/// Clustered.
		/// </summary>
		public override LlChartType GetLlChartType()
		{
			switch (this.SubType)
			{
				case LineBarAreaChartSubTypes.Simple: return LlChartType.AreaX;
				case LineBarAreaChartSubTypes.Stacked: return LlChartType.AreaStackedX;
				case LineBarAreaChartSubTypes.Relative: return LlChartType.AreaRelativeX;
				default: throw new NotImplementedException("Cannot get LlChartType of AreaChartDefinition for unknown chart subtype: " + this.SubType.ToString());
			}
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class RadarChartDefinition : StandardThreeAxisChartDefinition
	{
		public override LlChartType GetLlChartType()
		{
			switch (this.SubType)
			{
				// MultiRow and Clustered both map to RadarClustered, so the two subtypes produce
				// the same chart type.
				case LineBarAreaChartSubTypes.Simple: return LlChartType.Radar;
				case LineBarAreaChartSubTypes.Stacked: return LlChartType.RadarStacked;
				case LineBarAreaChartSubTypes.Relative: return LlChartType.RadarRelative;
				case LineBarAreaChartSubTypes.Clustered: return LlChartType.RadarClustered;
				case LineBarAreaChartSubTypes.MultiRow: return LlChartType.RadarClustered;
				default: throw new NotImplementedException("Cannot get LlChartType of RadarChartDefinition for unknown chart subtype: " + this.SubType.ToString());
			}
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class TreeMapChartDefinition : StandardThreeAxisChartDefinition
	{
		public int TopNLimit { get; set; }
		public TreeMapAlgorithms Algorithm { get; set; }

		public override LlChartType GetLlChartType()
		{
			// Only Simple and MultiRow are mapped; TopNLimit and Algorithm do not affect the type.
			switch (this.SubType)
			{
				case LineBarAreaChartSubTypes.Simple: return LlChartType.TreeMap;
				case LineBarAreaChartSubTypes.MultiRow: return LlChartType.TreeMapMultiRow;
				default: throw new NotImplementedException("Cannot get LlChartType of TreeMapChartDefinition for unknown chart subtype: " + this.SubType.ToString());
			}
		}
	}
}
