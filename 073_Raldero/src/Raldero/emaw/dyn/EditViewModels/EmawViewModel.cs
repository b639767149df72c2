/*
 * Manages one editable document. A process-wide cache maps version keys to schemas loaded from the
 * files in Resourcen/Schemas under the current directory. Each instance pairs an XmlDocument with
 * a schema and with a root XmlElementViewModel tree built from that schema. Setting XmlDocument
 * chooses the schema and builds the tree from the document's root. Setting Schema rebuilds the
 * tree, carries values over through TryToKeepValues, and wraps the new tree in a fresh
 * XmlDocument. The root's validity is relayed as IsValid, and IsReadOnly is pushed down to the
 * root.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using BelveNor.Mvvm;
using Raldero.emaw.dyn.xmlDocument;
using Raldero.emaw.dyn.xsdSchema;
using Raldero.emaw.dyn.xsdSchema.Types;

namespace Raldero.emaw.dyn.EditViewModels;

public class EmawViewModel : EditViewModelBase
{
	private static readonly object SyncSchema = new();

	private static Dictionary<string, XsdSchema>? _Schemas;
	/// <summary>
	/// The cache is loaded once, with double-checked locking on SyncSchema. A file's key is the
	/// first digit-dot-two-digit run in its name, so a name containing "3.01" gives the key "3.01".
	/// Two files with the same key make Add throw, and a folder with no matching file throws.
	/// </summary>
	public static Dictionary<string, XsdSchema> Schemas
	{
		get
		{
			if( _Schemas == null )
			{
				lock( SyncSchema )
				{
					if( _Schemas == null )
					{
						Dictionary<string, XsdSchema> schemas = new();
						string dir = Path.Combine(Directory.GetCurrentDirectory(), "Resourcen", "Schemas");
						foreach( string datei in Directory.EnumerateFiles(dir) )
						{
							string? version = Regex.Match(Path.GetFileName(datei), @"[0-9]\.[0-9][0-9]")?.Value;
							// A file name with no such run gives no version, and the file is
							// skipped.
							if( !string.IsNullOrWhiteSpace(version) )
							{
								schemas.Add(version, XsdSchema.LoadSchema(datei, version));
							}
						}
						if( !schemas.Any() )
						{
							throw new Exception($"Keine EMAW-Schema Dateien mit Version im Dateinamen im Ordner {dir} gefunden.");
						}

						_Schemas = schemas;
					}
				}
			}
			return _Schemas;
		}
	}
	/// <summary>
	/// Keys are compared as Version values rather than as text.
	/// </summary>
	public static Version MaxSchemaVersion => Schemas.Select(x => new Version(x.Key)).Max()!;

	private XmlElementViewModel? _EmawRoot;
	private XmlDocument? _XmlDocument;
	private XsdSchema? _Schema;
	private bool _IsReadOnly;

	public bool IsValid => EmawRoot?.Elements.FirstOrDefault()?.IsValid ?? false;
	public XmlElementViewModel? EmawRoot
	{
		get
		{
			return _EmawRoot;
		}
		private set
		{
			// The previous root's handler is removed so that a discarded tree no longer raises
			// IsValid here.
			if( _EmawRoot != null )
			{
				_EmawRoot.PropertyChanged -= ChangeValid;
			}
			_EmawRoot = value;
			if( _EmawRoot != null )
			{
				_EmawRoot.IsReadOnly = IsReadOnly;
				_EmawRoot.PropertyChanged += ChangeValid;
			}
			Changed();
			// IsValid is raised together with EmawRoot because validity is read from the root.
			Changed("IsValid");
		}
	}

	public XmlDocument? XmlDocument
	{
		get
		{
			return _XmlDocument;
		}
		set
		{
			// Assigning the same document or null is ignored.
			if( _XmlDocument != value && value != null )
			{
				_XmlDocument = value;
				// The version comes from the document's own schema if it has one, otherwise from
				// the text of the root's "version" child.
				string? version = value.Schema?.EmawVersion ?? value.Root["version"].GetString();
				// The schema is chosen in this order: the document's schema, then the cached
				// schema for the version. If the version is empty or unknown, the current Schema
				// is kept, and if there is none the schema with the highest key in descending
				// string order is used. For example, with no version and keys "1.00" and "2.05",
				// the schema for "2.05" is chosen.
				_Schema =
					value.Schema ??
					(string.IsNullOrWhiteSpace(version) || !Schemas.ContainsKey(version)
					 ? Schema ??
					   Schemas.OrderByDescending(e => e.Key).Select(e => e.Value).FirstOrDefault()
					 : Schemas[version]);
				// The XmlEmpty sentinel root is passed as null, so the tree is built from schema
				// defaults. Single throws unless the schema declares exactly one root element.
				EmawRoot = XmlElementViewModel.FromElement(_Schema!, _Schema!.PossibleRootElements.Single(), ReferenceEquals(value.Root, XmlElement.XmlEmpty) ? null : value.Root);
				// For an empty document, the document is replaced by one wrapping the element tree
				// that was just built, so later edits go into real data.
				if( ReferenceEquals(value.Root, XmlElement.XmlEmpty) && _EmawRoot!.XmlElement != null )
				{
					_XmlDocument = new XmlDocument(_Schema!, _EmawRoot.XmlElement);
				}
				((XmlValueViewModel)((XmlStructViewModel)EmawRoot.Elements[0]).Elements.First(e => e.Name == "version").Elements[0]).EmawVm = this;
				Changed("Schema");
				Changed("EmawRoot");
				Changed("XmlDocument");
			}
		}
	}

	public XsdSchema? Schema
	{
		get => _Schema;
		set
		{
			// Only an actual change rebuilds the tree through SchemaChanged.
			if( _Schema != value )
			{
				_Schema = value;
				Changed();
				SchemaChanged(_Schema);
			}
		}
	}

	public bool IsReadOnly
	{
		get
		{
			return _IsReadOnly;
		}
		// The flag is copied to the root, and descendants read it from their parents.
		internal set
		{
			_IsReadOnly = value;
			if( _EmawRoot != null )
			{
				_EmawRoot.IsReadOnly = value;
			}
		}
	}

	/// <summary>
	/// Puts an empty dictionary in the cache, so Schemas neither scans the folder nor throws, and
	/// version lookups find nothing.
	/// </summary>
	public static void IgnoreEmptySchemas()
	{
		_Schemas = new Dictionary<string, XsdSchema>();
	}

	/// <summary>
	/// A null schema clears the root. Otherwise a fresh tree is built from the schema defaults, the
	/// old tree's values are copied into it by name, and it replaces the old root, whose handler
	/// the setter removes.
	/// </summary>
	private void SchemaChanged(XsdSchema? schema)
	{
		if( schema == null )
		{
			EmawRoot = null;
		}
		else
		{
			XmlElementViewModel emaw = XmlElementViewModel.FromElement(schema, schema.PossibleRootElements.Single());
			if( EmawRoot != null )
			{
				XmlElementViewModel.TryToKeepValues(new[] { EmawRoot }, new[] { emaw });
			}
			EmawRoot = emaw;
		}
		if( EmawRoot != null )
		{
			((XmlValueViewModel)((XmlStructViewModel)EmawRoot.Elements[0]).Elements.First(e => e.Name == "version").Elements[0]).EmawVm = this;
			// The field is set instead of the property, so the schema selection in the XmlDocument
			// setter does not run again.
			_XmlDocument = new XmlDocument(Schema!, EmawRoot.XmlElement!);
			Changed("XmlDocument");
		}
	}

	private void ChangeValid(object? sender, PropertyChangedEventArgs e)
	{
		// Only IsValid is relayed from the root.
		if( e.PropertyName == "IsValid" )
		{
			Changed("IsValid");
		}
	}
}
