/*
 * Shows the detail page for one medication and routes navigation away from it. EnterContext turns
 * a Farmaco into a VmMedicationDetail with FarmacoTransformer and wires its commands to the
 * handlers here. It then starts three asynchronous lookups (molecule info, bookmark state and
 * saved note) whose continuations fill in the view model later, and makes a new
 * MedicationsDetailPage bound to it the application's main page. Leaving always goes through
 * ExitContext first, which unhooks the back-button event and clears the commands. Another
 * manager's EnterContext or ResumeContext is then chosen from BackContext for the home command or
 * from AndroidBackContext for the hardware back button, so callers set these before the user
 * leaves.
 */
using System;

using Xamarin.Forms;

using TorvaDor.Model;
using TorvaDor.Settings;
using TorvaDor.Transformer;
using TorvaDor.ViewModel;
using TorvaDor.Ux.Pages;
using TorvaDor.Service.Core;

using XLabs.Ioc;

using TorvaDor.Provider.Local;


namespace TorvaDor.Manager
{
	public class MedicationDetailManager
	{
		/// <summary>
		/// Shared instance, created on the first read of Instance. The constructor is public, so
		/// any other instance carries its own page, view model and back contexts.
		/// </summary>
		private static MedicationDetailManager _instance;
		public static MedicationDetailManager Instance
		{ 
			get 
			{
				return _instance ?? (_instance = new MedicationDetailManager());
			} 
		}

		public MedicationDetailManager ()
		{
            // An empty view model keeps OwnedViewModel non-null before the first EnterContext,
            // which replaces it.
            OwnedViewModel = new VmMedicationDetail();

		}

		/// <summary>
		/// Gets or sets the Medications detail Page. Since this may change during the application
		/// during e.g. master detail opertion, it is always save to get the contextpage via this property
		/// </summary>
		/// <value>The context page.</value>
		private MedicationsDetailPage ContextPage 
		{ 
			get; 
			set; 
		}

        private VmMedicationDetail OwnedViewModel
        {
            get;
            set;
        }

		/// <summary>
		/// Read only by HandleGoToHome. A value with no matching case there runs ExitContext but
		/// opens no other page.
		/// </summary>
		public TorvaDor.Settings.Settings.Context BackContext 
		{ 
			get; 
			set; 
		}

        /// <summary>
        /// Read only by OnRaiseBackButtonPressed. It follows the same no-match behaviour as
        /// BackContext.
        /// </summary>
        public TorvaDor.Settings.Settings.AndroidContext AndroidBackContext
        { 
            get; 
            set; 
        }

        public void EnterContext(Farmaco medicationDetail)
        {
            FarmacoTransformer transformer = new FarmacoTransformer();
            // A fresh view model is built on every entry, so the commands below must be set again
            // each time.
            OwnedViewModel = transformer.TransformToViewModelDetail(medicationDetail);

            OwnedViewModel.AddToPreferCommand = new Command(HandleAddToPrefer);
            OwnedViewModel.GoToHomeCommand = new Command(HandleGoToHome);
			OwnedViewModel.CopyTextToClipboardCommand = new Command(HandleCopyTextToClipboard);
			OwnedViewModel.ShowMoleculeDetailCommand = new Command(HandleShowMoleculeDetail);
            OwnedViewModel.ShowMedicationNoteCommand = new Command(HandleShowMedicationNoteDetail);
            OwnedViewModel.GoDirectlyToHome = new Command(HandleGoDirectlyToHome);

			// These lookups are started, not awaited. Their continuations set view-model
			// properties whenever the tasks finish, which can be after the page below is already
			// shown.
			CheckMoleculeDetail();
            CheckIfIsInPreferred();
            CheckIfMedicationHaveNoteSaved();

            ContextPage = new MedicationsDetailPage ();
            ContextPage.BindingContext = OwnedViewModel;
            // Each entry builds a new page, so this handler is attached once per page. ExitContext
            // detaches it again.
            ContextPage.RaiseBackButtonPressed += OnRaiseBackButtonPressed;
            Xamarin.Forms.Application.Current.MainPage = ContextPage;
        }

		private void CheckMoleculeDetail ()
		{
            // The lookup uses the CosaContiene text. A null result leaves InfoMolecola as the
            // transformer left it.
            MolecolaProvider.Instance.RetrieveMolecolaByName(OwnedViewModel.CosaContiene).ContinueWith(result => 
			{
				Molecola molecola = result.Result;

                if (!object.ReferenceEquals(molecola, null))
                {
                    MolecolaTransformer transformer = new MolecolaTransformer();
                    OwnedViewModel.InfoMolecola = transformer.TransformToViewModel(molecola);
                }
			});
		}

        private void CheckIfMedicationHaveNoteSaved()
        {
            NotaProvider.Instance.RetrieveNoteOfMedication(OwnedViewModel.Nome).ContinueWith(result => 
            {
                Nota retrievedNote = result.Result;

                // The preview is shown only for non-null, non-empty note text. A note of "" hides
                // it, as does a missing one.
                if( (!object.ReferenceEquals(retrievedNote.nota, null)) && (retrievedNote.nota != string.Empty))
                { 
                    OwnedViewModel.AnteprimaNotaUtente = retrievedNote.nota;
                    OwnedViewModel.AnteprimaNotaUtenteIsVisibile = true;
                } 
                else
                {
                    OwnedViewModel.AnteprimaNotaUtenteIsVisibile = false;
                }
            });
        }

        private void CheckIfIsInPreferred()
        {
            PreferitiProvider.Instance.RetrievePreferred(OwnedViewModel.Nome).ContinueWith(result => 
            {
                Preferito preferitoResult = result.Result;

                // An id of -1 (or lower) means no bookmark, so Add is shown. Any id from 0 up
                // shows Remove instead.
                if (preferitoResult.id > -1)
                {
                    OwnedViewModel.AddToPreferButtonIsVisible = false;
                    OwnedViewModel.RemoveFromPreferButtonIsVisible = true;
                }
                else
                {
                    OwnedViewModel.RemoveFromPreferButtonIsVisible = false;
                    OwnedViewModel.AddToPreferButtonIsVisible = true;

                }
            });
        }

		private void ExitContext()
		{
			// Detaching stops this page's back button from calling into the manager after another
			// page has replaced it.
			ContextPage.RaiseBackButtonPressed -= OnRaiseBackButtonPressed;
            // Tears down the molecule details before the page is abandoned.
            ContextPage.DestroyMoleculeDetails();
            // Clearing every command the view model exposes keeps a leftover binding from running
            // a handler after exit.
            OwnedViewModel.AddToPreferCommand = null;
            OwnedViewModel.GoToHomeCommand = null;
            OwnedViewModel.SaveNoteCommand = null;
            OwnedViewModel.CopyTextToClipboardCommand = null;
            OwnedViewModel.ShowMoleculeDetailCommand = null;
            OwnedViewModel.ShowMedicationNoteCommand = null;
            OwnedViewModel.RemoveFromPreferCommand = null;
            OwnedViewModel.GoDirectlyToHome = null;

		}

        private void HandleGoDirectlyToHome ()
        {
            ExitContext();
            // Same destination as the HomePage cases, whatever BackContext says.
            SearchHomeManager.Instance.EnterContext(false, true);
        }

        private void OnRaiseBackButtonPressed(object sender, EventArgs e)
        {
			// The first back press only closes an open molecule popup. A later press, with the
			// popup hidden, leaves the page.
			if (OwnedViewModel.PopUpIsVisible)
			{
				ContextPage.HideInfoMolecola();
			}
			else
			{
                ExitContext();

                // Result lists are resumed rather than re-entered. The other destinations are
                // opened afresh with EnterContext.
                switch (AndroidBackContext)
                {
                    case Settings.Settings.AndroidContext.FarmaWorldPage:
                        FarmaWorldManager.Instance.EnterContext();
                        break;
                    case Settings.Settings.AndroidContext.HomePage:
                        SearchHomeManager.Instance.EnterContext(false, true);
                    break;
                    case Settings.Settings.AndroidContext.NotesPage:
                        NoteManager.Instance.EnterContext();
                        break;
                    case Settings.Settings.AndroidContext.PreferitiPage:
                        BookmarkManager.Instance.EnterContext();
                        break;
                    case Settings.Settings.AndroidContext.ProfilePage:
                        UserProfileManager.Instance.EnterContext();
                        break;
                    case Settings.Settings.AndroidContext.MedicationsResultList:
                        MedicationsManager.Instance.ResumeContext();
                        break;  
                    case Settings.Settings.AndroidContext.MoleculeResultList:
                        MolecolaCollectionManager.Instance.ResumeContext();
                        break;
                    case Settings.Settings.AndroidContext.MedicationtTypesResultList:
                        TipoFarmacoCollectionManager.Instance.ResumeContext();
                        break;
                }
			}

        }

        private void HandleShowMedicationNoteDetail()
        {
            // The note command only shows the premium-version notice. It opens no note.
            ContextPage.DisplayPremiumVersionRequired();

        }

		private void HandleShowMoleculeDetail()
		{
			// Opens the popup that OnRaiseBackButtonPressed checks through PopUpIsVisible.
			ContextPage.ShowInfoMolecola();
		}
		
		private void HandleAddToPrefer()
		{
            // Adding to preferred also only shows the premium notice. No bookmark is written.
            ContextPage.DisplayPremiumVersionRequired();
		}

		private void HandleGoToHome()
		{
            ExitContext();

            // Mirrors the switch in OnRaiseBackButtonPressed, but keys on the Context enum instead
            // of AndroidContext.
            switch (BackContext)
            {
                case Settings.Settings.Context.FarmaWorldPage:
                    FarmaWorldManager.Instance.EnterContext();
                    break;
                case Settings.Settings.Context.HomePage:
                    SearchHomeManager.Instance.EnterContext(false, true);
                    break;
                case Settings.Settings.Context.NotesPage:
                    NoteManager.Instance.EnterContext();
                    break;
                case Settings.Settings.Context.PreferredPage:
                    BookmarkManager.Instance.EnterContext();
                    break;
                case Settings.Settings.Context.ProfilePage:
                    UserProfileManager.Instance.EnterContext();
                    break;
                case Settings.Settings.Context.ReturnMedicationResultList:
                    MedicationsManager.Instance.ResumeContext();
                    break;
                case Settings.Settings.Context.ReturnMolecoleResultList:
                    MolecolaCollectionManager.Instance.ResumeContext();
                    break;
                case Settings.Settings.Context.ReturnTipiFarmacoResultList:
                    TipoFarmacoCollectionManager.Instance.ResumeContext();
                    break;
            }
		}

		private void HandleCopyTextToClipboard()
		{
			// Builds one labelled Italian section per view-model field, each followed by a blank
			// line. The last section has no trailing newline.
			string text = "Nome Farmaco: " + OwnedViewModel.Nome + "\n\n";
			text += "Cosa è: " + OwnedViewModel.CosaE + "\n\n";
			text += "A che serve: " + OwnedViewModel.UsatoPer + "\n\n";
			text += "Non lo devi prendere se: " + OwnedViewModel.NonAssumereSe + "\n\n";
			text += "Fai attenzione se: " + OwnedViewModel.CAN + "\n\n";

			text += "Gli effetti indesiderati più tipici o comuni (che in genere compaiono dopo assunzioni a forti dosi o protratte nel tempo) sono: " + OwnedViewModel.ControindicazioniEAvvertenze + "\n\n";

			text += "Presente nel latte materno? " + OwnedViewModel.Latte + "\n\n";
			text += "Contiene Lattosio? " + OwnedViewModel.Lattosio + "\n\n";
			text += "Fascia: " + OwnedViewModel.Glutine;

            // The clipboard service is resolved from the XLabs container at call time, so an
            // IClipboardProvider must be registered before this command runs.
            Resolver.Resolve<IClipboardProvider>().ClipText(text);

			// The confirmation dialog is shown after ClipText returns.
			ContextPage.ShowCopiedDialog();
		}
    }
}
