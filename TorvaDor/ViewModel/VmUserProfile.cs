/*
 * Holds the editable user profile screen: personal text fields with placeholder flags, focus and
 * list-visibility flags, and collections of VmSintomatologia, VmSostanzaAllergizzante and
 * VmGruppoSanguigno items. Selection properties act as one-shot triggers. Setting
 * SintomatologiaSelezionata or SostanzaAllergizzanteSelezionata adds the item to the matching
 * working list, the DaEscludere counterparts remove it, and each then resets itself to null.
 * GruppoSanguignoSelezionato replaces the content of GruppiSanguigniSelezionati with the chosen
 * group. Commands are public settable slots filled from outside.
 */
namespace TorvaDor.ViewModel
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Collections.ObjectModel;
	using System.Windows.Input;
	using XLabs.Data;
	using Xamarin.Forms;

	public class VmUserProfile : VmBase
	{
		#region Properties

		private string _nomeECognome;
		private bool _nomeECognomePlaceholderIsVisible;
		private int _id;
		private string _telefono;
		private bool _telefonoPlaceholderIsVisible;
		private string _telefonoMedico;
		private bool _telefonoMedicoPlaceholderIsVisible;
		/// <summary>
		/// Transient selection fields: outside their setters they read null, because each non-null
		/// assignment ends by setting the property back to null.
		/// </summary>
		private VmSintomatologia _sintomatologiaSelezionata;
		private VmSintomatologia _sintomatologiaDaEscludere;
		private VmSostanzaAllergizzante _sostanzaAllergizzanteSelezionata;
		private VmSostanzaAllergizzante _sostanzaAllergizzanteDaEscludere;
		private string _gruppoSanguignoUtente;
		private bool _gruppoSanguignoPlaceholderIsVisible;
		private VmGruppoSanguigno _gruppoSanguignoSelezionato;
		private string _farmaciAbituali;
		private string _farmaciPassatiSenzaDisturbi;
		private string _farmaciPassatiConDisturbi;
		/// <summary>
		/// Focus flags with no side effects, unlike those of VmSearchHome; they only store the
		/// value for binding.
		/// </summary>
		private bool _nomeCognomeInputIsFocused;
		private bool _contattoUtenteInputIsFocused;
		private bool _contattoMedicoUtenteInputIsFocused;
		private bool _farmaciCheAssumoInputIsFocused;
		private bool _farmaciPassatiSenzaDisturbiInputIsFocused;
		private bool _farmaciPassatiConDisturbiInputIsFocused;
		/// <summary>
		/// List visibility flags; no selection setter here changes them, so opening and closing the
		/// lists is up to the commands' handlers.
		/// </summary>
		private bool _gruppoSanguignoListIsVisible;
		private bool _sintomatologieAttualiListIsVisible;
		private bool _sintomatologiePassateListIsVisible;
		private bool _allergieListIsVisible;
		/// <summary>
		/// Plain strings with no link to the collections here; nothing in this class rebuilds them
		/// when AllergieUtente or the VmSintomatologia lists change.
		/// </summary>
		private string _allergieUtenteStr;
		private string _sintomatologieAttualiUtenteStr;
		private string _sintomatologiePassateUtenteStr;

		/// <summary>
		/// Unassigned in this class; each stays null until set by whoever builds the view model.
		/// </summary>
		public ICommand SintomatologieUtenteAttualiTappedCommand { get; set; }
		public ICommand SalvaSintomatologieAttualiCommand { get; set; }
		public ICommand SintomatologieUtentePassateTappedCommand { get; set; }
		public ICommand SalvaSintomatologiePassateCommand { get; set; }
		public ICommand AllergieUtenteTappedCommand { get; set; }
		public ICommand SalvaAllergieUtenteCommand { get; set; }
		public ICommand GruppoSanguignoUtenteTappedCommand { get; set; }
		public ICommand SalvaGruppoSanguignoUtenteCommand { get; set; }
		public ICommand RestrictedFieldTappedCommand { get; set; }

		public string NomeECognome
		{
			get { return _nomeECognome; }
			set
			{
				SetProperty (ref _nomeECognome, value);
				// Non-null, non-empty text hides the placeholder; null or "" shows it, while
				// whitespace such as " " counts as text. The flag starts false, so no placeholder
				// shows until this setter first runs.
				if (value != null && value != string.Empty)
				{
					NomeECognomePlaceholderIsVisible = false;
				}
				else
				{
					NomeECognomePlaceholderIsVisible = true;
				}
			}
		}

		public bool NomeECognomePlaceholderIsVisible
		{
			get { return _nomeECognomePlaceholderIsVisible; }
			set { SetProperty (ref _nomeECognomePlaceholderIsVisible, value); }
		}

		public int Id
		{
			get { return _id; }
			set { SetProperty (ref _id, value); }
		}

		public string Telefono
		{
			get { return _telefono; }
			set
			{
				SetProperty (ref _telefono, value);
				// Same placeholder rule as NomeECognome, applied to the phone field.
				if (value != null && value != string.Empty)
				{
					TelefonoPlaceholderIsVisible = false;
				}
				else
				{
					TelefonoPlaceholderIsVisible = true;
				}
			}
		}

		public bool TelefonoPlaceholderIsVisible
		{
			get { return _telefonoPlaceholderIsVisible; }
			set { SetProperty (ref _telefonoPlaceholderIsVisible, value); }
		}

		public string TelefonoMedico
		{
			get { return _telefonoMedico; }
			set
			{
				SetProperty (ref _telefonoMedico, value);
				// Same placeholder rule as NomeECognome, applied to the doctor's phone field.
				if (value != null && value != string.Empty)
				{
					TelefonoMedicoPlaceholderIsVisible = false;
				}
				else
				{
					TelefonoMedicoPlaceholderIsVisible = true;
				}
			}
		}

		public bool TelefonoMedicoPlaceholderIsVisible
		{
			get { return _telefonoMedicoPlaceholderIsVisible; }
			set { SetProperty (ref _telefonoMedicoPlaceholderIsVisible, value); }
		}

		public string AllergieUtenteStr
		{
			get { return _allergieUtenteStr; }
			set { SetProperty (ref _allergieUtenteStr, value); }
		}

		public string SintomatologieAttualiUtenteStr
		{
			get { return _sintomatologieAttualiUtenteStr; }
			set { SetProperty (ref _sintomatologieAttualiUtenteStr, value); }
		}

		public string SintomatologiePassateUtenteStr
		{
			get { return _sintomatologiePassateUtenteStr; }
			set { SetProperty (ref _sintomatologiePassateUtenteStr, value); }
		}

		public VmSintomatologia SintomatologiaSelezionata
		{
			get { return _sintomatologiaSelezionata; }
			set
			{
				// The pick is stored first so the getter and bound views see it, then acted on
				// below.
				SetProperty (ref _sintomatologiaSelezionata, value);
				// Contains uses the item's default equality, so an item already present is not
				// added twice. Example: picking A into an empty list adds A; picking A again only
				// resets the property, and the list still holds one A.
				if (!SintomatologieSelezionate.Contains (_sintomatologiaSelezionata) && _sintomatologiaSelezionata != null)
				{
					SintomatologieSelezionate.Add (_sintomatologiaSelezionata);
					// Assigning null re-enters this setter; with null both conditions are false,
					// so the recursion stops after one level and the property is left null for the
					// next pick.
					SintomatologiaSelezionata = null;
				}
				else if (_sintomatologiaSelezionata != null)
				{
					SintomatologiaSelezionata = null;
				}
			}
		}

		public VmSintomatologia SintomatologiaDaEscludere
		{
			get { return _sintomatologiaDaEscludere; }
			set
			{
				SetProperty (ref _sintomatologiaDaEscludere, value);
				// Mirrors the add path: the item is removed only when present, then the property
				// is reset to null the same way. Excluding an item that is not in the list just
				// resets the property.
				if (SintomatologieSelezionate.Contains (_sintomatologiaDaEscludere) && _sintomatologiaDaEscludere != null)
				{
					SintomatologieSelezionate.Remove (_sintomatologiaDaEscludere);
					SintomatologiaDaEscludere = null;
				}
				else if (_sintomatologiaDaEscludere != null)
				{
					SintomatologiaDaEscludere = null;
				}
			}
		}

		public VmSostanzaAllergizzante SostanzaAllergizzanteSelezionata
		{
			get { return _sostanzaAllergizzanteSelezionata; }
			set
			{
				SetProperty (ref _sostanzaAllergizzanteSelezionata, value);
				// Same add-once-then-reset rule as SintomatologiaSelezionata, applied to
				// SostanzeAllergizzantiSelezionate.
				if (!SostanzeAllergizzantiSelezionate.Contains (_sostanzaAllergizzanteSelezionata) && _sostanzaAllergizzanteSelezionata != null)
				{
					SostanzeAllergizzantiSelezionate.Add (_sostanzaAllergizzanteSelezionata);
					SostanzaAllergizzanteSelezionata = null;
				}
				else if (_sostanzaAllergizzanteSelezionata != null)
				{
					SostanzaAllergizzanteSelezionata = null;
				}
			}
		}

		public VmSostanzaAllergizzante SostanzaAllergizzanteDaEscludere
		{
			get { return _sostanzaAllergizzanteDaEscludere; }
			set
			{
				SetProperty (ref _sostanzaAllergizzanteDaEscludere, value);
				// Same remove-then-reset rule as SintomatologiaDaEscludere, applied to
				// SostanzeAllergizzantiSelezionate.
				if (SostanzeAllergizzantiSelezionate.Contains (_sostanzaAllergizzanteDaEscludere) && _sostanzaAllergizzanteDaEscludere != null)
				{
					SostanzeAllergizzantiSelezionate.Remove (_sostanzaAllergizzanteDaEscludere);
					SostanzaAllergizzanteDaEscludere = null;
				}
				else if (_sostanzaAllergizzanteDaEscludere != null)
				{
					SostanzaAllergizzanteDaEscludere = null;
				}
			}
		}

		public string GruppoSanguignoUtente
		{
			get { return _gruppoSanguignoUtente; }
			set
			{
				SetProperty (ref _gruppoSanguignoUtente, value);
				// Same placeholder rule as NomeECognome. This string is separate from
				// GruppoSanguignoSelezionato, whose setter does not update it.
				if (value != null && value != string.Empty)
				{
					GruppoSanguignoPlaceholderIsVisible = false;
				}
				else
				{
					GruppoSanguignoPlaceholderIsVisible = true;
				}
			}
		}

		public bool GruppoSanguignoPlaceholderIsVisible
		{
			get { return _gruppoSanguignoPlaceholderIsVisible; }
			set { SetProperty (ref _gruppoSanguignoPlaceholderIsVisible, value); }
		}

		public VmGruppoSanguigno GruppoSanguignoSelezionato
		{
			get { return _gruppoSanguignoSelezionato; }
			set
			{
				SetProperty (ref _gruppoSanguignoSelezionato, value);
				// Null skips the block, which also ends the recursion started by the reset below.
				if (_gruppoSanguignoSelezionato != null)
				{
					// Clear before Add leaves only the latest pick: choosing B after A leaves
					// GruppiSanguigniSelezionati holding just B.
					GruppiSanguigniSelezionati.Clear ();
					GruppiSanguigniSelezionati.Add (_gruppoSanguignoSelezionato);
					GruppoSanguignoSelezionato = null;
				}
			}
		}

		public string FarmaciAbituali
		{
			get { return _farmaciAbituali; }
			set { SetProperty (ref _farmaciAbituali, value); }
		}

		public string FarmaciPassatiSenzaDisturbi
		{
			get { return _farmaciPassatiSenzaDisturbi; }
			set { SetProperty (ref _farmaciPassatiSenzaDisturbi, value); }
		}

		public string FarmaciPassatiConDisturbi
		{
			get { return _farmaciPassatiConDisturbi; }
			set { SetProperty (ref _farmaciPassatiConDisturbi, value); }
		}

		public bool NomeCognomeInputIsFocused
		{
			get { return _nomeCognomeInputIsFocused; }
			set { SetProperty (ref _nomeCognomeInputIsFocused, value); }
		}

		public bool ContattoUtenteInputIsFocused
		{
			get { return _contattoUtenteInputIsFocused; }
			set { SetProperty (ref _contattoUtenteInputIsFocused, value); }
		}

		public bool ContattoMedicoUtenteInputIsFocused
		{
			get { return _contattoMedicoUtenteInputIsFocused; }
			set { SetProperty (ref _contattoMedicoUtenteInputIsFocused, value); }
		}

		public bool FarmaciCheAssumoInputIsFocused
		{
			get { return _farmaciCheAssumoInputIsFocused; }
			set { SetProperty (ref _farmaciCheAssumoInputIsFocused, value); }
		}

		public bool FarmaciPassatiSenzaDisturbiInputIsFocused
		{
			get { return _farmaciPassatiSenzaDisturbiInputIsFocused; }
			set { SetProperty (ref _farmaciPassatiSenzaDisturbiInputIsFocused, value); }
		}

		public bool FarmaciPassatiConDisturbiInputIsFocused
		{
			get { return _farmaciPassatiConDisturbiInputIsFocused; }
			set { SetProperty (ref _farmaciPassatiConDisturbiInputIsFocused, value); }
		}

		public bool GruppoSanguignoListIsVisible
		{
			get { return _gruppoSanguignoListIsVisible; }
			set { SetProperty (ref _gruppoSanguignoListIsVisible, value); }
		}

		public bool SintomatologieAttualiListIsVisible
		{
			get { return _sintomatologieAttualiListIsVisible; }
			set { SetProperty (ref _sintomatologieAttualiListIsVisible, value); }
		}

		public bool SintomatologiePassateListIsVisible
		{
			get { return _sintomatologiePassateListIsVisible; }
			set { SetProperty (ref _sintomatologiePassateListIsVisible, value); }
		}

		public bool AllergieListIsVisible
		{
			get { return _allergieListIsVisible; }
			set { SetProperty (ref _allergieListIsVisible, value); }
		}

		public ObservableCollection<VmGruppoSanguigno> GruppiSanguigniSelezionabili { get; set; }
		public ObservableCollection<VmGruppoSanguigno> GruppiSanguigniSelezionati { get; set; }
		public ObservableCollection<VmSintomatologia> SintomatologieSelezionabili { get; set; }
		/// <summary>
		/// A single working list fed by both VmSintomatologia selection properties above;
		/// SintomatologieAttualiUtente and SintomatologiePassateUtente are not touched by any
		/// setter here.
		/// </summary>
		public ObservableCollection<VmSintomatologia> SintomatologieSelezionate { get; set; }
		public ObservableCollection<VmSintomatologia> SintomatologieAttualiUtente { get; set; }
		public ObservableCollection<VmSintomatologia> SintomatologiePassateUtente { get; set; }
		public ObservableCollection<VmSostanzaAllergizzante> SostanzeAllergizzantiSelezionabili { get; set; }
		public ObservableCollection<VmSostanzaAllergizzante> SostanzeAllergizzantiSelezionate { get; set; }
		public ObservableCollection<VmSostanzaAllergizzante> AllergieUtente { get; set; }

		#endregion

		#region Constructor
		/// <summary>
		/// Creates all nine collections. The selection setters call Contains, Add, Remove and Clear
		/// on them without null checks, so they assume none of these public properties is ever set
		/// to null.
		/// </summary>
		public VmUserProfile()
		{
			SintomatologiePassateUtente = new ObservableCollection<VmSintomatologia>();
			SintomatologieSelezionabili = new ObservableCollection<VmSintomatologia>();
			SintomatologieAttualiUtente = new ObservableCollection<VmSintomatologia>();
			SintomatologieSelezionate = new ObservableCollection<VmSintomatologia>();
			SostanzeAllergizzantiSelezionabili = new ObservableCollection<VmSostanzaAllergizzante>();
			SostanzeAllergizzantiSelezionate = new ObservableCollection<VmSostanzaAllergizzante>();
			AllergieUtente = new ObservableCollection<VmSostanzaAllergizzante>();
			GruppiSanguigniSelezionabili = new ObservableCollection<VmGruppoSanguigno>();
			GruppiSanguigniSelezionati = new ObservableCollection<VmGruppoSanguigno>();
		}
		#endregion
	}
}
