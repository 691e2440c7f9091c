/*
 * Runs the user profile screen: one VmUserProfile, created with the manager, has its commands
 * wired to handlers and is filled in the background from the profile, blood group, symptom and
 * allergy providers. It is then bound to a new UserProfilePage that becomes the application's main
 * page. EnterContext must run before ResumeContext or ExitContext, because only it assigns
 * ContextPage and wires the commands and page events. Save handlers store the edited data, read it
 * back from the same provider and rebuild the view model from what was read. All handlers that
 * switch to another manager's screen, except the dispatch one, call ExitContext first so the
 * shared view model is unwired.
 */
using System;
using Xamarin.Forms;
using TorvaDor.Ux.Pages;
using TorvaDor.ViewModel;
using TorvaDor.Provider.Local;
using TorvaDor.Transformer;
using TorvaDor.Model;
using System.Collections.Generic;
using System.Linq;

namespace TorvaDor.Manager
{
    public class UserProfileManager
    {
        /// <summary>
        /// Created on the first read of Instance by a plain null check, then returned on every
        /// later read.
        /// </summary>
        private static UserProfileManager _instance;

        /// <summary>
        /// Returns the UserProfileManager Instance property.
        /// </summary>
        public static UserProfileManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UserProfileManager();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Defines the Context of this manager.
        /// </summary>
        private UserProfilePage ContextPage { get; set; }
        /// <summary>
        /// Built once in the constructor and kept for the manager's whole life, so every
        /// EnterContext rebinds the same object and data from an earlier visit stays visible until
        /// the retrieval continuations overwrite it.
        /// </summary>
        private VmUserProfile OwnedViewModel { get; set; }
        /// <summary>
        /// The constructor is public, so instances other than the one returned by Instance can be
        /// created.
        /// </summary>
        public UserProfileManager()
        {
            OwnedViewModel = new VmUserProfile();
        }

        /// <summary>
        /// Initializes the context of this manager.
        /// </summary>
        public void EnterContext()
        {
            // ExitContext sets every one of these commands to null, so this wiring has to run
            // again on each entry for the page's controls to reach the handlers.
            OwnedViewModel.GoToBookmarksPageCommand = new Command(HandleGoToBookmarksPage);
            OwnedViewModel.GoToFarmaWorldPageCommand = new Command(HandleGoToFarmaWorldPage);
            OwnedViewModel.GoToSearchPageCommand = new Command(HandleGoToSearchPage);
            OwnedViewModel.GoToUserNotesPageCommand = new Command(HandleGoToUserNotesPage);
            OwnedViewModel.GoToUserProfilePageCommand = new Command(HandleGoToUserProfilePage);
            OwnedViewModel.SintomatologieUtenteAttualiTappedCommand = new Command(HandleSintomatologieUtenteAttualiTapped);
            OwnedViewModel.SalvaSintomatologieAttualiCommand = new Command(HandleSalvaSintomatologieAttuali);
            OwnedViewModel.SintomatologieUtentePassateTappedCommand = new Command(HandleSintomatologieUtentePassateTapped);
            OwnedViewModel.SalvaSintomatologiePassateCommand = new Command(HandleSalvaSintomatologiePassate);
            OwnedViewModel.AllergieUtenteTappedCommand = new Command(HandleAllergieUtenteTapped);
            OwnedViewModel.SalvaAllergieUtenteCommand = new Command(HandleSalvaAllergieUtente);
            OwnedViewModel.GruppoSanguignoUtenteTappedCommand = new Command(HandleGruppoSanguignoUtenteTappedCommand);
            OwnedViewModel.SalvaGruppoSanguignoUtenteCommand = new Command(HandleSalvaGruppoSanguignoUtenteCommand);
            OwnedViewModel.GoDirectlyToHome = new Command(HandleGoDirectlyToHome);
            OwnedViewModel.RestrictedFieldTappedCommand = new Command(HandleRestrictedFieldTappedCommand);
            OwnedViewModel.ShowDispatchContextCommand = new Command(HandleShowDispatchContext);


            // The five retrievals below are started without waiting and may complete in any order;
            // each continuation touches only its own view model fields, so their order does not
            // matter. Reading result.Result rethrows the provider's error inside the continuation
            // if the retrieval failed.
            UtenteProvider.Instance.RetrieveUserProfile().ContinueWith(
                (result) =>
                {
                    TorvaDor.Model.UserProfile userProfile = result.Result;

                    // An id of -1 marks that no profile is stored; the fields are then set to
                    // empty strings so the bound inputs show blanks instead of values left from an
                    // earlier visit.
                    if (userProfile.id == -1)
                    {
                        OwnedViewModel.NomeECognome = string.Empty;
                        OwnedViewModel.Telefono = string.Empty;
                        OwnedViewModel.TelefonoMedico = string.Empty;
                        OwnedViewModel.FarmaciAbituali = string.Empty;
                        OwnedViewModel.FarmaciPassatiSenzaDisturbi = string.Empty;
                        OwnedViewModel.FarmaciPassatiConDisturbi = string.Empty;
                    }
                    else
                    {
                        OwnedViewModel.NomeECognome = userProfile.nomeCognome;
                        OwnedViewModel.Telefono = userProfile.telefono;
                        OwnedViewModel.TelefonoMedico = userProfile.contattoMedico;
                        OwnedViewModel.FarmaciAbituali = userProfile.farmaciAbituali;
                        OwnedViewModel.FarmaciPassatiSenzaDisturbi = userProfile.farmaciPassatiSenzaDisturbi;
                        OwnedViewModel.FarmaciPassatiConDisturbi = userProfile.farmaciPassatiConDisturbi;
                    }
                }
            );

            // Same -1 convention as the profile: with no stored blood group the summary text is
            // emptied rather than left at its previous value.
            GruppoSanguignoUtenteProvider.Instance.RetrieveGruppoSanguigno().ContinueWith(
                (result) =>
                {
                    TorvaDor.Model.GruppiSanguigni gruppoSanguigno = result.Result;

                    if (gruppoSanguigno.id == -1)
                    {
                        OwnedViewModel.GruppoSanguignoUtente = string.Empty;
                    }
                    else
                    {
                        OwnedViewModel.GruppoSanguignoUtente = gruppoSanguigno.gruppo;
                    }
                }
            );

            // Rebuilds the current-symptom list and a one-line summary by appending each name
            // followed by "; ". For names A and B the summary becomes "A; B; " with a trailing
            // separator, and an empty list leaves it an empty string.
            SintomatologieAttualiUtenteProvider.Instance.RetrieveSintomatologieAttualiUtente()
                .ContinueWith((result) =>
                {
                    List<TorvaDor.Model.Sintomatologia> sintomatologie = result.Result;

                    SintomatologieTransformer xfm = new SintomatologieTransformer();
                    // Clearing first keeps repeated visits from appending the same entries again
                    // to the shared view model.
                    OwnedViewModel.SintomatologieAttualiUtente.Clear();
                    OwnedViewModel.SintomatologieAttualiUtenteStr = string.Empty;
                    foreach (TorvaDor.Model.Sintomatologia oneSintomatologia in sintomatologie)
                    {
                        OwnedViewModel.SintomatologieAttualiUtente.Add(xfm.TransformToViewModel(oneSintomatologia));
                        OwnedViewModel.SintomatologieAttualiUtenteStr = OwnedViewModel.SintomatologieAttualiUtenteStr + oneSintomatologia.nome + "; ";
                    }
                });

            // Same rebuild as the current symptoms, into the past-symptom list and summary.
            SintomatologiePassateUtenteProvider.Instance.RetrieveSintomatologiePassateUtente()
                .ContinueWith((result) =>
                {
                    List<TorvaDor.Model.Sintomatologia> sintomatologie = result.Result;

                    SintomatologieTransformer xfm = new SintomatologieTransformer();
                    OwnedViewModel.SintomatologiePassateUtente.Clear();
                    OwnedViewModel.SintomatologiePassateUtenteStr = string.Empty;
                    foreach (TorvaDor.Model.Sintomatologia oneSintomatologia in sintomatologie)
                    {
                        OwnedViewModel.SintomatologiePassateUtente.Add(xfm.TransformToViewModel(oneSintomatologia));
                        OwnedViewModel.SintomatologiePassateUtenteStr = OwnedViewModel.SintomatologiePassateUtenteStr + oneSintomatologia.nome + "; ";
                    }
                });

            // Same rebuild for allergies, using the allergen transformer and the same "; " joined
            // summary.
            AllergieUtenteProvider.Instance.RetrieveAllergieUtente()
                .ContinueWith((result) =>
                {
                    List<TorvaDor.Model.SostanzaAllergizzante> allergie = result.Result;

                    SostanzaAllergizzanteTransformer xfm = new SostanzaAllergizzanteTransformer();
                    OwnedViewModel.AllergieUtente.Clear();
                    OwnedViewModel.AllergieUtenteStr = string.Empty;
                    foreach (TorvaDor.Model.SostanzaAllergizzante allergia in allergie)
                    {
                        OwnedViewModel.AllergieUtente.Add(xfm.TransformToViewModel(allergia));
                        OwnedViewModel.AllergieUtenteStr = OwnedViewModel.AllergieUtenteStr + allergia.nome + "; ";
                    }
                });

            // A new page is created on every entry, while its BindingContext is always the single
            // shared view model.
            ContextPage = new UserProfilePage();
            ContextPage.BindingContext = OwnedViewModel;

            // Register to page events.
            ContextPage.RaiseFirstAndLastNameUpdateCompleted += OnRaiseUserProfileEditingComplete;
            // All six field-completion events share one handler, so finishing any one field saves
            // all six profile fields together.
            ContextPage.RaiseTelephoneUpdateCompleted += OnRaiseUserProfileEditingComplete;
            ContextPage.RaiseMedicTelephoneUpdateCompleted += OnRaiseUserProfileEditingComplete;
            ContextPage.RaiseFarmaciAssuntiConDisturbiCompleted += OnRaiseUserProfileEditingComplete;
            ContextPage.RaiseFarmaciAssuntiSenzaDisturbiCompleted += OnRaiseUserProfileEditingComplete;
            ContextPage.RaiseFarmaciCheAssumoCompleted += OnRaiseUserProfileEditingComplete;
            ContextPage.RaiseBackButtonPressed += OnRaiseBackButtonPressed;

            // Replacing MainPage is what actually puts this screen in front; nothing before this
            // line shows it.
            Application.Current.MainPage = ContextPage;
        }

        /// <summary>
        /// Resume the session of this manager
        /// and restore its own state.
        /// </summary>
        public void ResumeContext()
        {
            // Expects EnterContext to have run, since ContextPage is only assigned there; it does
            // not rewire commands or page events, so it relies on ExitContext not having been
            // called since.
            Application.Current.MainPage = ContextPage;
        }

        /// <summary>
        /// Loads the full list of selectable blood groups, then the user's current group, and only
        /// after both lists are filled asks the page to show the picker; the nesting of
        /// continuations enforces that order.
        /// </summary>
        private void HandleGruppoSanguignoUtenteTappedCommand()
        {
            GruppiSanguigniProvider.Instance.RetrieveGruppiSanguigni()
                .ContinueWith(
                    (result) =>
                    {
                        List<TorvaDor.Model.GruppiSanguigni> gruppi = result.Result;
                        GruppiSanguigniTransformer xfm = new GruppiSanguigniTransformer();
                        OwnedViewModel.GruppiSanguigniSelezionabili.Clear();
                        foreach (TorvaDor.Model.GruppiSanguigni gruppo in gruppi)
                        {
                            OwnedViewModel.GruppiSanguigniSelezionabili.Add(xfm.TransformToViewModel(gruppo));
                        }

                        GruppoSanguignoUtenteProvider.Instance.RetrieveGruppoSanguigno().ContinueWith(
                            (gruppoUtenteResult) =>
                            {
                                TorvaDor.Model.GruppiSanguigni gruppoUtente = gruppoUtenteResult.Result;
                                // The single stored group is wrapped in a list to reuse the list
                                // loop, so the selected collection always ends up with exactly one
                                // entry.
                                List<TorvaDor.Model.GruppiSanguigni> gruppiUtente = new List<TorvaDor.Model.GruppiSanguigni>();
                                gruppiUtente.Add(gruppoUtente);
                                OwnedViewModel.GruppiSanguigniSelezionati.Clear();
                                foreach (TorvaDor.Model.GruppiSanguigni gruppo in gruppiUtente)
                                {
                                    OwnedViewModel.GruppiSanguigniSelezionati.Add(xfm.TransformToViewModel(gruppo));
                                }

                                // The continuation is not tied to the main thread, so showing the
                                // picker is queued onto it because it changes the page.
                                Device.BeginInvokeOnMainThread(() => { ContextPage.ShowGruppoSanguignoUtente(); });
                            });
                    }
                );
        }

        /// <summary>
        /// Converts the selected blood groups to model objects and stores only the first one; an
        /// empty selection makes gruppiUtente[0] throw before anything is stored.
        /// </summary>
        private void HandleSalvaGruppoSanguignoUtenteCommand()
        {
            GruppiSanguigniTransformer xfm = new GruppiSanguigniTransformer();
            // Each selected entry is copied into a new VmGruppoSanguigno carrying only Gruppo, so
            // no other property of the selected item reaches the transformer.
            List<TorvaDor.Model.GruppiSanguigni> gruppiUtente = OwnedViewModel.GruppiSanguigniSelezionati
                .Select(s => xfm.TransformFromViewModel(new VmGruppoSanguigno() { Gruppo = s.Gruppo })).ToList();
            // The store's result is not inspected; ContinueWith runs the re-read once the store
            // task completes, whether it succeeded or not.
            GruppoSanguignoUtenteProvider.Instance.StoreGruppoSanguigno(gruppiUtente[0]).ContinueWith((result) =>
            {
                GruppoSanguignoUtenteProvider.Instance.RetrieveGruppoSanguigno().ContinueWith(
                    (gruppoUtenteResult) =>
                    {
                        TorvaDor.Model.GruppiSanguigni gruppoUtente = gruppoUtenteResult.Result;
                        // The summary text comes from the re-read value, so it shows what the
                        // provider holds rather than what was selected.
                        OwnedViewModel.GruppoSanguignoUtente = gruppoUtente.gruppo;
                        // Here the picker is hidden only after the new value is in place, unlike
                        // the allergy and symptom saves, which hide their lists right away.
                        Device.BeginInvokeOnMainThread(() => { ContextPage.HideGruppoSanguignoUtente(); });
                    });
            });
        }

        private void HandleAllergieUtenteTapped()
        {
            // Tapping the allergy field shows the premium-version notice instead of opening the
            // list.
            ContextPage.DisplayPremiumVersionRequired();
        }

        /// <summary>
        /// Stores the selected allergens, reads them back and rebuilds the allergy list and its ";
        /// " summary from the stored data.
        /// </summary>
        private void HandleSalvaAllergieUtente()
        {
            SostanzaAllergizzanteTransformer xfm = new SostanzaAllergizzanteTransformer();
            // The list is emptied at once, so it stays empty on screen until the re-read below
            // repopulates it.
            OwnedViewModel.AllergieUtente.Clear();
            // Only Nome is copied from each selected item into the view model passed to the
            // transformer.
            List<TorvaDor.Model.SostanzaAllergizzante> allergie = OwnedViewModel.SostanzeAllergizzantiSelezionate
                .Select(s => xfm.TransformFromViewModel(new VmSostanzaAllergizzante() { Nome = s.Nome })).ToList();
            AllergieUtenteProvider.Instance.StoreAllergieUtente(allergie).ContinueWith((result) =>
            {
                AllergieUtenteProvider.Instance.RetrieveAllergieUtente().ContinueWith(
                    (allergieResult) =>
                    {
                        List<TorvaDor.Model.SostanzaAllergizzante> allergieUtente = allergieResult.Result;
                        OwnedViewModel.AllergieUtente.Clear();
                        OwnedViewModel.AllergieUtenteStr = string.Empty;
                        foreach (TorvaDor.Model.SostanzaAllergizzante oneSostanzaAllergizzante in allergieUtente)
                        {
                            OwnedViewModel.AllergieUtente.Add(xfm.TransformToViewModel(oneSostanzaAllergizzante));
                            OwnedViewModel.AllergieUtenteStr = OwnedViewModel.AllergieUtenteStr + oneSostanzaAllergizzante.nome + "; ";
                        }
                    });
            });
            // Queued immediately rather than inside the continuation, so the allergy list closes
            // while the store and re-read may still be running.
            Device.BeginInvokeOnMainThread(() => { ContextPage.HideAllergieUtente(); });
        }

        private void HandleSintomatologieUtenteAttualiTapped()
        {
            // Tapping the current-symptom field shows the premium-version notice instead of
            // opening the list.
            ContextPage.DisplayPremiumVersionRequired();
        }

        /// <summary>
        /// Same store, re-read and rebuild sequence as the allergies, for current symptoms.
        /// </summary>
        private void HandleSalvaSintomatologieAttuali()
        {
            SintomatologieTransformer xfm = new SintomatologieTransformer();
            OwnedViewModel.SintomatologieAttualiUtente.Clear();
            // The selection comes from SintomatologieSelezionate, the same collection the
            // past-symptom save reads from.
            List<TorvaDor.Model.Sintomatologia> sintomatologie = OwnedViewModel.SintomatologieSelezionate.Select(
                                                                            s => xfm.TransformFromViewModel(
                                                                                new VmSintomatologia() { Nome = s.Nome })).ToList();
            SintomatologieAttualiUtenteProvider.Instance.StoreSintomatologieAttualiUtente(sintomatologie).ContinueWith(
                (result) =>
                {
                    SintomatologieAttualiUtenteProvider.Instance.RetrieveSintomatologieAttualiUtente().ContinueWith(
                        (sintomatologieResult) =>
                        {
                            List<TorvaDor.Model.Sintomatologia> sintomatologieUtente = sintomatologieResult.Result;
                            OwnedViewModel.SintomatologieAttualiUtente.Clear();
                            OwnedViewModel.SintomatologieAttualiUtenteStr = string.Empty;
                            foreach (TorvaDor.Model.Sintomatologia oneSintomatologia in sintomatologieUtente)
                            {
                                OwnedViewModel.SintomatologieAttualiUtente.Add(xfm.TransformToViewModel(oneSintomatologia));
                                OwnedViewModel.SintomatologieAttualiUtenteStr = OwnedViewModel.SintomatologieAttualiUtenteStr + oneSintomatologia.nome + "; ";
                            }
                        });
                });
            // Queued right away, before the store completes, like the allergy save.
            Device.BeginInvokeOnMainThread(() => { ContextPage.HideSintomatologieAttualiUtente(); });
        }

        private void HandleSintomatologieUtentePassateTapped()
        {
            // Tapping the past-symptom field shows the premium-version notice instead of opening
            // the list.
            ContextPage.DisplayPremiumVersionRequired();
        }

        /// <summary>
        /// Same sequence for past symptoms, writing to the past-symptom provider and collections.
        /// </summary>
        private void HandleSalvaSintomatologiePassate()
        {
            SintomatologieTransformer xfm = new SintomatologieTransformer();
            OwnedViewModel.SintomatologiePassateUtente.Clear();
            // Reads the shared SintomatologieSelezionate collection, as the current-symptom save
            // does.
            List<TorvaDor.Model.Sintomatologia> sintomatologie = OwnedViewModel.SintomatologieSelezionate.Select(
                                                                            s => xfm.TransformFromViewModel(
                                                                                new VmSintomatologia() { Nome = s.Nome })).ToList();
            SintomatologiePassateUtenteProvider.Instance.StoreSintomatologiePassateUtente(sintomatologie).ContinueWith(
                (result) =>
                {
                    SintomatologiePassateUtenteProvider.Instance.RetrieveSintomatologiePassateUtente().ContinueWith(
                        (sintomatologieResult) =>
                        {
                            List<TorvaDor.Model.Sintomatologia> sintomatologieUtente = sintomatologieResult.Result;
                            OwnedViewModel.SintomatologiePassateUtente.Clear();
                            OwnedViewModel.SintomatologiePassateUtenteStr = string.Empty;
                            foreach (TorvaDor.Model.Sintomatologia oneSintomatologia in sintomatologieUtente)
                            {
                                OwnedViewModel.SintomatologiePassateUtente.Add(xfm.TransformToViewModel(oneSintomatologia));
                                OwnedViewModel.SintomatologiePassateUtenteStr = OwnedViewModel.SintomatologiePassateUtenteStr + oneSintomatologia.nome + "; ";
                            }
                        });
                });
            // Queued right away, before the store completes, like the other list saves.
            Device.BeginInvokeOnMainThread(() => { ContextPage.HideSintomatologiePassateUtente(); });
        }

        /// <summary>
        /// Handles UserProfile editing event.
        /// </summary>
        private void OnRaiseUserProfileEditingComplete(object sender, EventArgs e)
        {
            // Each of the six fields is set to an empty string when null, so the stored profile
            // never carries null text; the view model itself is updated too, so the bound inputs
            // also show empty strings.
            if (ReferenceEquals(OwnedViewModel.NomeECognome, null))
            {
                OwnedViewModel.NomeECognome = string.Empty;
            }

            if (ReferenceEquals(OwnedViewModel.Telefono, null))
            {
                OwnedViewModel.Telefono = string.Empty;
            }

            if (ReferenceEquals(OwnedViewModel.TelefonoMedico, null))
            {
                OwnedViewModel.TelefonoMedico = string.Empty;
            }

            if (ReferenceEquals(OwnedViewModel.FarmaciAbituali, null))
            {
                OwnedViewModel.FarmaciAbituali = string.Empty;
            }

            if (ReferenceEquals(OwnedViewModel.FarmaciPassatiSenzaDisturbi, null))
            {
                OwnedViewModel.FarmaciPassatiSenzaDisturbi = string.Empty;
            }

            if (ReferenceEquals(OwnedViewModel.FarmaciPassatiConDisturbi, null))
            {
                OwnedViewModel.FarmaciPassatiConDisturbi = string.Empty;
            }

            // Only the six text fields are copied from the view model, whichever of the six
            // completion events triggered this save.
            TorvaDor.Model.UserProfile userProfile = new TorvaDor.Model.UserProfile()
            {
                nomeCognome = OwnedViewModel.NomeECognome,
                telefono = OwnedViewModel.Telefono,
                contattoMedico = OwnedViewModel.TelefonoMedico,
                farmaciAbituali = OwnedViewModel.FarmaciAbituali,
                farmaciPassatiSenzaDisturbi = OwnedViewModel.FarmaciPassatiSenzaDisturbi,
                farmaciPassatiConDisturbi = OwnedViewModel.FarmaciPassatiConDisturbi
            };
            // Saving runs in the background and the handler returns at once; the stored flag is
            // read but not used further.
            UtenteProvider.Instance.StoreUserProfile(userProfile).ContinueWith((result) =>
            {
                    bool stored = result.Result;
            });
        }

        /// <summary>
        /// Defines the Exit context method of this manager.
        /// </summary>
        public void ExitContext()
        {
            // Clearing every command stops the shared view model's bound controls from calling
            // this manager after it leaves; MainPage is not changed here, so the next context must
            // set its own page.
            OwnedViewModel.GoToBookmarksPageCommand = null;
            OwnedViewModel.GoToFarmaWorldPageCommand = null;
            OwnedViewModel.GoToSearchPageCommand = null;
            OwnedViewModel.GoToUserNotesPageCommand = null;
            OwnedViewModel.GoToUserProfilePageCommand = null;
            OwnedViewModel.SintomatologieUtenteAttualiTappedCommand = null;
            OwnedViewModel.SalvaSintomatologieAttualiCommand = null;
            OwnedViewModel.SintomatologieUtentePassateTappedCommand = null;
            OwnedViewModel.SalvaSintomatologiePassateCommand = null;
            OwnedViewModel.AllergieUtenteTappedCommand = null;
            OwnedViewModel.SalvaAllergieUtenteCommand = null;
            OwnedViewModel.GruppoSanguignoUtenteTappedCommand = null;
            OwnedViewModel.SalvaGruppoSanguignoUtenteCommand = null;
            OwnedViewModel.ShowDispatchContextCommand = null;
            OwnedViewModel.GoDirectlyToHome = null;
            OwnedViewModel.RestrictedFieldTappedCommand = null;

            // Unregister to page events.
            ContextPage.RaiseFirstAndLastNameUpdateCompleted -= OnRaiseUserProfileEditingComplete;
            // Each EnterContext builds a new page, so unsubscribing here keeps the page from
            // holding this manager's handlers after exit.
            ContextPage.RaiseTelephoneUpdateCompleted -= OnRaiseUserProfileEditingComplete;
            ContextPage.RaiseMedicTelephoneUpdateCompleted -= OnRaiseUserProfileEditingComplete;
            ContextPage.RaiseFarmaciAssuntiConDisturbiCompleted -= OnRaiseUserProfileEditingComplete;
            ContextPage.RaiseFarmaciAssuntiSenzaDisturbiCompleted -= OnRaiseUserProfileEditingComplete;
            ContextPage.RaiseFarmaciCheAssumoCompleted -= OnRaiseUserProfileEditingComplete;
            ContextPage.RaiseBackButtonPressed -= OnRaiseBackButtonPressed;
        }

        private void HandleRestrictedFieldTappedCommand()
        {
            // Any restricted field shows the same premium-version notice.
            ContextPage.DisplayPremiumVersionRequired();
        }

        private void HandleGoDirectlyToHome()
        {
            // The profile context is closed before entering the search home context so its
            // commands and page events are no longer wired.
            ExitContext();

            SearchHomeManager.Instance.EnterContext(false, true);
        }

        /// <summary>
        /// Overrides the default behavior of Android's hardware Back button.
        /// </summary>
        private void OnRaiseBackButtonPressed(object sender, EventArgs e)
        {
            // Each open list is checked separately, so one back press can close several lists at
            // once; the handler never leaves the screen.
            if (OwnedViewModel.AllergieListIsVisible)
            {
                ContextPage.HideAllergieUtente();
            }

            if (OwnedViewModel.GruppoSanguignoListIsVisible)
            {
                ContextPage.HideGruppoSanguignoUtente();
            }

            if (OwnedViewModel.SintomatologieAttualiListIsVisible)
            {
                ContextPage.HideSintomatologieAttualiUtente();
            }

            if (OwnedViewModel.SintomatologiePassateListIsVisible)
            {
                ContextPage.HideSintomatologiePassateUtente();
            }

            // If any of the six text inputs has focus, the page is asked to drop it.
            if (OwnedViewModel.NomeCognomeInputIsFocused ||
                OwnedViewModel.FarmaciPassatiSenzaDisturbiInputIsFocused ||
                OwnedViewModel.FarmaciPassatiConDisturbiInputIsFocused ||
                OwnedViewModel.FarmaciCheAssumoInputIsFocused ||
                OwnedViewModel.ContattoUtenteInputIsFocused ||
                OwnedViewModel.ContattoMedicoUtenteInputIsFocused)
            {
                ContextPage.UnfocusElement();
            }
        }

        private void HandleShowDispatchContext()
        {
            // Records the profile page as the place to return to, for both back contexts.
            DispatchManager.Instance.BackContext = TorvaDor.Settings.Settings.Context.ProfilePage;
            DispatchManager.Instance.AndroidBackContext = TorvaDor.Settings.Settings.AndroidContext.ProfilePage;
            // ExitContext is not called here, so the commands and page events stay wired and
            // ResumeContext can show ContextPage again with them intact.
            DispatchManager.Instance.EnterContext();
        }

        /// <summary>
        /// Handles Search event.
        /// </summary>
        private void HandleGoToSearchPage()
        {
            // Leaves this context, then enters the search home context with the same arguments as
            // HandleGoDirectlyToHome.
            ExitContext();

            SearchHomeManager.Instance.EnterContext(false, true);
        }

        /// <summary>
        /// Handles UserProfile event.
        /// </summary>
        private void HandleGoToUserProfilePage()
        {
            // Exiting and entering again builds a new page and reloads every field and list from
            // the providers.
            ExitContext();

            Instance.EnterContext();
        }

        /// <summary>
        /// Handles UserNotes event.
        /// </summary>
        private void HandleGoToUserNotesPage()
        {
            // Notes are not opened here; the premium-version notice is shown instead.
            ContextPage.DisplayPremiumVersionRequired();
        }

        /// <summary>
        /// Handles Bookmarks event.
        /// </summary>
        private void HandleGoToBookmarksPage()
        {
            // Bookmarks are not opened here; the premium-version notice is shown instead.
            ContextPage.DisplayPremiumVersionRequired();
        }

        /// <summary>
        /// Handles FarmaWorld event.
        /// </summary>
        private void HandleGoToFarmaWorldPage()
        {
            // Leaves this context before the FarmaWorld manager takes over the main page.
            ExitContext();

            FarmaWorldManager.Instance.EnterContext();
        }
    }
}
