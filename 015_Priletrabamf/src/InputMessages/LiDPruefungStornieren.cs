/*
 * Cancels a LiD examination identified by its key. The caller sets pruefung, and Send checks for
 * version 2.3 and delegates to Send_23. Send_23 builds the 2.3 request from the shared
 * Transaktionssteuerung values, the StaticData product details and the examination kennung, calls
 * pruefungStornieren, and copies only the transaction data of the reply into the result. Any
 * exception inside Send, including an unsupported version, is passed to
 * Helper.HandleWebRequestException, after which both out parameters and the return value are null.
 */
using Priletra.bamf.Data;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Priletra.bamf.InputMessages
{
	/// <summary>
	/// LiD-Prüfung stornieren.
	/// FaNIt-Website: Eingabenachricht -> 17.9 LiD-Prüfung stornieren.
	/// </summary>
	[MessageDescription("LiD-Prüfung stornieren", BamfDatentypen.LiDPruefungStornieren)]
	public class LiDPruefungStornieren : InputMessageBase
	{
		private LiDPrüfungIdentifikation pruefungField;

		public override string EndpointAddress { get { return "LiDPruefungStornieren/"; } }

		/// <summary>
		/// Parameterless constructor kept public so XmlSerializer can create instances.
		/// </summary>
		public LiDPruefungStornieren() { }

		/// <param name="UseTestEnvironment">
		/// True, um die Testumgebung von BAMF zu verwenden.
		/// </param>
		/// <param name="Username">
		/// Der Benutzername des BAMF-Portalkontos, welches für den Zugriff verwendet wird.
		/// </param>
		/// <param name="Password">
		/// Das Passwort des BAMF-Portalkontos, welches für den Zugriff verwendet wird.
		/// </param>
		public LiDPruefungStornieren(bool UseTestEnvironment,
			string Username, string Password)
			: base(UseTestEnvironment, Username, Password)
		{
		}

		/// <summary>
		/// LiD-Prüfung
		/// </summary>
		[XmlElement(Order = 1)]
		public LiDPrüfungIdentifikation pruefung
		{
			get { return pruefungField; }
			set { pruefungField = value; }
		}

		/// <summary>
		/// Only a major.minor of 2.3 is dispatched; any other version throws inside the try and
		/// ends in the same catch as a failed call.
		/// </summary>
		public override OutputMessages.OutputMessageBase Send(
			out object InputMessage, out object OriginalOutputMessage)
		{
			try
			{
				if (Version.Version.ToString(2) == "2.3")
					return this.Send_23(out InputMessage, out OriginalOutputMessage);
				else
				{
					throw new Exception(
						string.Concat("Version ", Version.Version.ToString(2), " is not implemented."));
				}
			}
			catch (Exception ex)
			{
				Helper.HandleWebRequestException(ex);
				InputMessage = null;
				OriginalOutputMessage = null;
				return null;
			}
		}

		private OutputMessages.LiDPruefungStornieren Send_23(
			out object InputMessage, out object OriginalOutputMessage)
		{
			// Client must be the 2.3 cancellation client; any other type raises
			// InvalidCastException, which is caught in Send.
			var serviceClient = (LiDPruefungStornierenService23.LiDPruefungStornierenClient)this.Client;

			// pruefung must be set, because its kennung is read without a null check. A missing
			// examination throws a NullReferenceException that ends in Send's catch.
			LiDPruefungStornierenService23.LiDPruefungStornierenInputMessage inputMessage =
			new()
			{
				transaktionssteuerung = new ()
				{
					benutzer = Transaktionssteuerung.Benutzer,
					fortzusetzendeTransaktion = Transaktionssteuerung.FortzusetzendeTransaktion,
					mandant = Transaktionssteuerung.Mandant,
					nurSynchron = Transaktionssteuerung.NurSynchron,
					nurSynchronSpecified = Transaktionssteuerung.nurSynchronFieldSpecified,
					nurValidieren = Transaktionssteuerung.NurValidieren,
					nurValidierenSpecified = Transaktionssteuerung.nurValidierenFieldSpecified,
					hersteller = StaticData.Producer,
					produkt = StaticData.Product,
					version = StaticData.ProductVersion
				},
				pruefung = new ()
				{
					kennung = this.pruefung.kennung
				}
			};

			// A failed service call leaves this value unused, since the catch in Send resets it to
			// null.
			InputMessage = inputMessage;

			LiDPruefungStornierenService23.LiDPruefungStornierenOutputMessage outputMessage =
				serviceClient.pruefungStornieren(inputMessage);

			OutputMessages.LiDPruefungStornieren returnValue = new ();
			OriginalOutputMessage = outputMessage;

			// The reply carries no examination data, so transaktionsdaten is the only part copied;
			// a null reply returns an empty result.
			if (outputMessage?.transaktionsdaten != null)
			{
				returnValue.transaktionsdaten = new Transaktionsdaten
				{
					kennung = outputMessage.transaktionsdaten.kennung
				};

				if (outputMessage.transaktionsdaten.meldung != null)
				{
					returnValue.transaktionsdaten.meldung = outputMessage.transaktionsdaten.meldung.Select(
						x => new Data.Meldung
						{
							kennung = x.kennung,
							beschreibung = x.beschreibung,
							meldung = x.meldung,
							sequenz = x.sequenz
						}).ToArray();
				}
			}

			return returnValue;
		}
	}
}
