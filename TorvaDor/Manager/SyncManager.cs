using System;
using System.Collections.Generic;
using TorvaDor.Model;
using TorvaDor.Provider;
using TorvaDor.Provider.Local;
using TorvaDor.Provider.Remote;
using TorvaDor.ViewModel;
using Xamarin.Forms;

namespace TorvaDor.Manager
{
    /// <summary>
    /// This drives the sync of the offline tables from the server. A run is a chain of async steps,
    /// one per table, ending with the app status and the sync status row. Progress and messages go
    /// to VmSync, which SyncPage shows.
    /// </summary>
    public class SyncManager
    {
        #region Constants

        /// <summary>
        /// This is a float so that 1 / NUMBER_OF_STEPS in ChangeSyncInfo divides in floating point.
        /// With an integer constant the result would be 0, and the bar would never move before
        /// completion.
        /// </summary>
        private const float NUMBER_OF_STEPS = 10;

        #endregion

        #region Fields

        private static SyncManager _instance;

        #endregion

        #region Properties

        private SyncPage ContextPage { get; set; }
        private VmSync OwnedViewModel { get; set; }
        private double currentProgress { get; set; }
        private bool mustShowWalkthroughAtEnd { get; set; }

        //Sync usata da remoteAppSyncStatus e localAppSyncStatus per controllare lo sincronismo fra client e server
        /// <summary>
        /// Sync su server, rappresenta la più aggiorna per confronto
        /// </summary>
        private AppSync remoteAppSyncStatus;

        /// <summary>
        /// Sync locale, rappresenta la sua versione in cliente
        /// </summary>
        private AppSync localAppSyncStatus;

        private bool _needAutocompleteData { get; set; }

        #endregion

        #region Singleton and Constructor

        public SyncManager()
        {
            // One VmSync lives as long as the manager, and every SyncPage created by StartSync
            // binds to it.
            OwnedViewModel = new VmSync();
        }

        /// <summary>
        /// The instance is created lazily on first access. The public constructor still allows
        /// separate instances, each with its own view model.
        /// </summary>
        public static SyncManager Instance => _instance ?? (_instance = new SyncManager());

        #endregion

        #region Methods

        /// <summary>
        /// Funzione principale delle sincronizzazione dati da caricare sull'app per essere utilizzati offline.
        /// Esegue il controllo sullo stato dell'app leggendo dalle API il sync dell'app, ottenendo quello attualmente presente sul cliente e decide cosa fare.
        /// </summary>
        public void InitAppSync(bool mustShowWalkthrough, bool isInternetConnectionReachable, bool checkAppSyncStatus = true,
            bool needAutocompleteData = false)
        {
            // These are stored in fields because they are read only at the end of the chain,
            // several async calls later. mustShowWalkthroughAtEnd picks the screen opened in
            // SyncAppSynchronizationTable.
            mustShowWalkthroughAtEnd = mustShowWalkthrough;
            _needAutocompleteData = needAutocompleteData;

            // Offline, no status is read and nothing is synced; the home is entered directly.
            if (isInternetConnectionReachable)
            {
                if (checkAppSyncStatus)
                    CheckAppSyncStatus();
                else
                    StartSync();
            }
            else
                SearchHomeManager.Instance.EnterContext(true, false);                //Vuol dire che non c'è connessione e l'utente va nella home su ricerca base e altrimenti no
        }

        /// <summary>
        /// Controllo lo stato della App leggendo dalle API.
        /// Successivamente controllo l'app status attualmente presente sul cliente. Se è lo stesso non ho necessità di rieseguire la sync.
        /// </summary>
        private async void CheckAppSyncStatus()
        {
            try
            {
                AppSync remoteStatus =
                    await AppSyncRemoteProvider.Instance.RetrieveAppSync();
                AppSync localStatus =
                    await AppSyncProvider.Instance.RetrieveAppSync();

                // This is the only place remoteAppSyncStatus is assigned, and
                // SyncAppSynchronizationTable later stores it as the new local status. A sync
                // started with checkAppSyncStatus false uses whatever an earlier check left here.
                remoteAppSyncStatus = remoteStatus;
                localAppSyncStatus = localStatus;

                // With no local sync status yet, the sync starts unconditionally. When both exist,
                // IsSemanticallyEquals decides whether anything changed.
                if (!ReferenceEquals(localStatus, null))
                {
                    // Navigation is posted to the main thread because UI changes must happen there
                    // and this code runs after awaits.
                    if (remoteStatus.IsSemanticallyEquals(localStatus))
                    {
                        //Non devo fare nessuna sync, quindi entro direttamente nella home dell'app
                        Device.BeginInvokeOnMainThread(() => SearchHomeManager.Instance.EnterContext(false));
                    }
                    else
                        StartSync();
                }
                else
                    StartSync();
            }
            catch (Exception)
            {
                // Any exception from the two reads or the comparison ends here, and the user goes
                // home without a sync.
                SearchHomeManager.Instance.EnterContext(false);
            }
        }

        /// <summary>
        /// Prepara la visualizzazione di progresso della sync e la mostra all'utente
        /// </summary>
        private void StartSync()
        {
            // The same VmSync instance is reused across runs, so progress is reset before a new
            // page binds to it.
            currentProgress = 0;
            OwnedViewModel.Progress = 0;

            ContextPage = new SyncPage()
            {
                BindingContext = OwnedViewModel
            };

            // MainPage must be set on the main thread. The swap is posted, so SyncFarmaci starts
            // without waiting for the page to appear.
            Device.BeginInvokeOnMainThread(() => Xamarin.Forms.Application.Current.MainPage = ContextPage);

            // Each table step is async void and calls the next one as its last statement, after
            // its own awaits. So tables run strictly in sequence: farmaci, disturbi, molecole,
            // FarmaWorld, sintomatologie, sostanze allergizzanti, tipi farmaco, gruppi sanguigni,
            // paesi, then app status and sync status. Nothing awaits the chain, so StartSync
            // returns as soon as SyncFarmaci reaches its first await.
            SyncFarmaci();
        }

        /// <summary>
        /// Esegue la sync della tabella farmaci
        /// </summary>
        private async void SyncFarmaci()
        {
            List<Farmaco> localList, extRemoteList, newFarm;
            // farmacoToUpdate holds the server versions of rows whose id exists locally with a
            // different nomeFarmacoInter. farmacoToInsert collects everything to write after the
            // delete.
            List<Farmaco> farmacoToInsert, farmacoToUpdate;

            farmacoToInsert = new List<Farmaco>();
            farmacoToUpdate = new List<Farmaco>();

            //Richiamo i farmaci memorizzati in locale
            localList = await FarmacoProvider.Instance.RetrieveMedications();

            //Richiamo i farmaci compredenti di quelli eliminati in remoto
            extRemoteList = await FarmacoRemoteProvider.Instance.RetrieveFarmaci();

            /*
			 * A questo punto occorre controllare se i farmaci remoti sono gli stessi locali e capire se dovrò eliminarli anche in locale per tenere
			 * alle aggiornato il DB di sqlite, inoltre per qualche farmaco potrei anche modificare il nome internazionale quindi vado ad aggiornare.
			 */

            ChangeSyncInfo("BribeNor: Reperimento farmaci...");

            // The comparison runs when the server list holds rows; on an empty local table every
            // server row is new.
            if (!ReferenceEquals(localList, null) && extRemoteList.Count > 0)
            {
                //Scorro la lista remota e vedo cosa manca in quella locale
                foreach (var extremoteFarm in extRemoteList)
                {
                    foreach (var localFarm in localList)
                    {
                        // Names are compared after Trim and ToLower, so " Aspirina" and "aspirina"
                        // count as equal. Only a real change of text marks the row. ToLower
                        // follows the current culture.
                        if (extremoteFarm.id == localFarm.id)
                        {
                            //Possibile update di dati
                            if (extremoteFarm.nomeFarmacoInter.Trim().ToLower() !=
                                localFarm.nomeFarmacoInter.Trim().ToLower())
                            {
                                farmacoToUpdate.Add(extremoteFarm);
                                // This stops scanning local rows for this server row once a
                                // changed name is found, so each server row is queued at most
                                // once. A match with an unchanged name keeps scanning.
                                break;
                            }
                        }
                    }
                }
                // This keeps every server row whose id is not in farmacoToUpdate, unchanged ones
                // included, not only ids missing locally. Example: server ids 1, 2, 3 with 2
                // renamed gives newFarm ids 1 and 3.
                newFarm = extRemoteList.FindAll(f => !farmacoToUpdate.Exists(p => p.id == f.id));

                //Controllo se aggiungere nuovi farmaci o aggiornarne qualcuno in locale
                if (newFarm.Count > 0)
                    farmacoToInsert.AddRange(newFarm);

                //cotrollo se ci sono farmaci da aggiornare
                if (farmacoToUpdate.Count > 0)
                {
                    farmacoToInsert.AddRange(farmacoToUpdate);
                }
            }

            // Every local row is deleted and farmacoToInsert holds every server row, changed ones in
            // their server version. Deleting first removes the old copy before the same id is
            // written again. With an empty server list the block above is skipped, so every local row is
            // still in localList and is deleted here.
            if (localList.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Pulizia farmaci...");
                foreach (var item in localList)
                    await FarmacoProvider.Instance.DeleteFarmaco(item);
            }

            if (farmacoToInsert.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Inserimento farmaci...");
                foreach (var item in farmacoToInsert)
                    await FarmacoProvider.Instance.UpdateFarmaco(null, item);
            }

            //Eseguo la sync dei disturbi
            SyncDisturbo();
        }

        /// <summary>
        /// Esegue la sync della tabella disturbo
        /// </summary>
        private async void SyncDisturbo()
        {
            List<Disturbo> localList, extRemoteList, newDisturbo;
            List<Disturbo> disturbiToInsert, disturbiToUpdate;

            disturbiToInsert = new List<Disturbo>();
            disturbiToUpdate = new List<Disturbo>();

            //Richiamo i disturbi memorizzati in locale
            localList = await DisturboProvider.Instance.RetrieveDisturbi();

            //Richiamo i disturbi compredenti di quelli eliminati in remoto
            extRemoteList = await DisturboRemoteProvider.Instance.RetrieveDisturbi();

            ChangeSyncInfo("BribeNor: Reperimento disturbi...");

            if (!ReferenceEquals(localList, null) && extRemoteList.Count > 0)
            {
                //Scorro la lista remota e vedo cosa manca in quella locale
                foreach (var extremoteDisturbo in extRemoteList)
                {
                    foreach (var localDisturbo in localList)
                    {
                        // This follows the same pattern as SyncFarmaci. Rows match by id, and the
                        // compared field is disturboIta.
                        if (extremoteDisturbo.id == localDisturbo.id)
                        {
                            //Possibile update di dati
                            if (extremoteDisturbo.disturboIta.Trim().ToLower() !=
                                localDisturbo.disturboIta.Trim().ToLower())
                            {
                                disturbiToUpdate.Add(extremoteDisturbo);
                                break;
                            }
                        }
                    }
                }
                newDisturbo = extRemoteList.FindAll(d => !disturbiToUpdate.Exists(p => p.id == d.id));

                //Controllo se aggiungere nuovi disturbi o aggiornarne qualcuno in locale
                if (newDisturbo.Count > 0)
                    disturbiToInsert.AddRange(newDisturbo);

                //cotrollo se ci sono disturbi da aggiornare
                if (disturbiToUpdate.Count > 0)
                {
                    disturbiToInsert.AddRange(disturbiToUpdate);
                }
            }

            if (localList.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Pulizia disturbi...");
                foreach (var item in localList)
                    await DisturboProvider.Instance.DeleteDisturbo(item);
            }

            if (disturbiToInsert.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Inserimento disturbi...");
                foreach (var item in disturbiToInsert)
                    await DisturboProvider.Instance.UpdateDisturbo(null, item);
            }

            //Eseguo la sync delle molecole
            SyncMolecola();
        }

        /// <summary>
        /// Esegue la sync delle molecola
        /// </summary>
        private async void SyncMolecola()
        {
            List<Molecola> localList, extRemoteList, newMolecola;
            List<Molecola> molecolaToInsert, molecolaToUpdate;

            molecolaToInsert = new List<Molecola>();
            molecolaToUpdate = new List<Molecola>();

            //Richiamo le molecole memorizzati in locale
            localList = await MolecolaProvider.Instance.RetrieveMolecole();

            //Richiamo le molecole compredenti di quelli eliminati in remoto
            extRemoteList = await MolecolaRemoteProvider.Instance.RetrieveMolecole();

            ChangeSyncInfo("BribeNor: Reperimento molecole...");

            if (!ReferenceEquals(localList, null) && extRemoteList.Count > 0)
            {
                //Scorro la lista remota e vedo cosa manca in quella locale
                foreach (var extremoteMolecola in extRemoteList)
                {
                    foreach (var localMolecola in localList)
                    {
                        // This follows the same pattern as SyncFarmaci. Rows match by id, and the
                        // compared field is nome.
                        if (extremoteMolecola.id == localMolecola.id)
                        {
                            //Possibile update di dati
                            if (extremoteMolecola.nome.Trim().ToLower() != localMolecola.nome.Trim().ToLower())
                            {
                                molecolaToUpdate.Add(extremoteMolecola);
                                break;
                            }
                        }
                    }
                }
                newMolecola = extRemoteList.FindAll(m => !molecolaToUpdate.Exists(p => p.id == m.id));

                //Controllo se aggiungere nuove molecole o aggiornarne qualcuno in locale
                if (newMolecola.Count > 0)
                    molecolaToInsert.AddRange(newMolecola);

                //cotrollo se ci sono molecole da aggiornare
                if (molecolaToUpdate.Count > 0)
                {
                    molecolaToInsert.AddRange(molecolaToUpdate);
                }
            }

            if (localList.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Pulizia molecole...");
                foreach (var item in localList)
                    await MolecolaProvider.Instance.DeleteMolecola(item);
            }

            if (molecolaToInsert.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Inserimento molecole...");
                foreach (var item in molecolaToInsert)
                    await MolecolaProvider.Instance.UpdateMolecola(null, item);
            }

            SyncFarmaWorld();
        }

        /// <summary>
        /// Esegue la sync della tabella FarmaWorld
        /// </summary>
        private async void SyncFarmaWorld()
        {
            List<FarmaWorld> localList, extRemoteList, newFarmaWorld;
            List<FarmaWorld> farmaWorldToInsert, farmaWorldToUpdate;

            farmaWorldToInsert = new List<FarmaWorld>();
            farmaWorldToUpdate = new List<FarmaWorld>();

            //Richiamo i farmaWorld memorizzati in locale
            localList = await FarmaWorldProvider.Instance.RetrieveInfoFarmaWorld();

            //Richiamo i farmaWorld compredenti di quelli eliminati in remoto
            extRemoteList = await FarmaWorldRemoteProvider.Instance.RetrieveFarmaWorld();

            ChangeSyncInfo("BribeNor: Reperimento altri farmaci...");

            if (!ReferenceEquals(localList, null) && extRemoteList.Count > 0)
            {
                //Scorro la lista remota e vedo cosa manca in quella locale
                foreach (var extremoteFarmaWorld in extRemoteList)
                {
                    foreach (var localFarmaWorld in localList)
                    {
                        // FarmaWorld rows are matched by guid instead of id, here and in every
                        // filter below. The compared field is nomeFarmacoIta.
                        if (extremoteFarmaWorld.guid == localFarmaWorld.guid)
                        {
                            //Possibile update di dati
                            if (extremoteFarmaWorld.nomeFarmacoIta.Trim().ToLower() !=
                                localFarmaWorld.nomeFarmacoIta.Trim().ToLower())
                            {
                                farmaWorldToUpdate.Add(extremoteFarmaWorld);
                                break;
                            }
                        }
                    }
                }
                newFarmaWorld = extRemoteList.FindAll(f => !farmaWorldToUpdate.Exists(p => p.guid == f.guid));

                //Controllo se aggiungere nuovi farmaWorld o aggiornarne qualcuno in locale
                if (newFarmaWorld.Count > 0)
                    farmaWorldToInsert.AddRange(newFarmaWorld);

                //cotrollo se ci sono farmaWorld da aggiornare
                if (farmaWorldToUpdate.Count > 0)
                {
                    farmaWorldToInsert.AddRange(farmaWorldToUpdate);
                }
            }

            if (localList.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Pulizia altri farmaci...");
                foreach (var item in localList)
                    await FarmaWorldProvider.Instance.DeleteFarmaWorld(item);
            }

            if (farmaWorldToInsert.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Inserimento altri farmaci...");
                foreach (var item in farmaWorldToInsert)
                    await FarmaWorldProvider.Instance.UpdateFarmaWorld(null, item);
            }

            SyncSintomatologie();
        }



        /// <summary>
        /// Esegue la sync della tabella sintomatologie
        /// </summary>
        private async void SyncSintomatologie()
        {
            List<Sintomatologia> localList, extRemoteList, newSintomatologia;
            List<Sintomatologia> sintomatologiaToInsert, sintomatologiaToUpdate;

            sintomatologiaToInsert = new List<Sintomatologia>();
            sintomatologiaToUpdate = new List<Sintomatologia>();

            //Richiamo le sintomatologie memorizzate in locale
            localList = await SintomatologieProvider.Instance.RetrieveSintomatologie();

            //Richiamo le sintomatologie comprendenti di quelle eliminate in remoto
            extRemoteList = await SintomatologieRemoteProvider.Instance.RetrieveSintomatologie();

            ChangeSyncInfo("BribeNor: Reperimento sintomatologie...");

            if (!ReferenceEquals(localList, null) && extRemoteList.Count > 0)
            {
                //Scorro la lista remota e vedo cosa manca in quella locale
                foreach (var extremoteSintomatologia in extRemoteList)
                {
                    foreach (var localSintomatologia in localList)
                    {
                        // This follows the same pattern as SyncFarmaci. Rows match by id, and the
                        // compared field is nome.
                        if (extremoteSintomatologia.id == localSintomatologia.id)
                        {
                            //Possibile update di dati
                            if (extremoteSintomatologia.nome.Trim().ToLower() !=
                                localSintomatologia.nome.Trim().ToLower())
                            {
                                sintomatologiaToUpdate.Add(extremoteSintomatologia);
                                break;
                            }
                        }
                    }
                }
                newSintomatologia =
                    extRemoteList.FindAll(s => !sintomatologiaToUpdate.Exists(p => p.id == s.id));

                //Controllo se aggiungere nuove sintomatologie o aggiornarne qualcuno in locale
                if (newSintomatologia.Count > 0)
                    sintomatologiaToInsert.AddRange(newSintomatologia);

                //cotrollo se ci sono sintomatologie da aggiornare
                if (sintomatologiaToUpdate.Count > 0)
                {
                    sintomatologiaToInsert.AddRange(sintomatologiaToUpdate);
                }
            }

            if (localList.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Pulizia sintomatologie...");
                foreach (var item in localList)
                    await SintomatologieProvider.Instance.DeleteSintomatologia(item);
            }

            if (sintomatologiaToInsert.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Inserimento sintomatologie...");
                foreach (var item in sintomatologiaToInsert)
                    await SintomatologieProvider.Instance.UpdateSintomatologia(null, item);
            }

            SyncSostanzeAllergizzanti();
        }

        /// <summary>
        /// Esegue la sync della tabella sostanze allergizzanti
        /// </summary>
        private async void SyncSostanzeAllergizzanti()
        {
            List<SostanzaAllergizzante> localList, extRemoteList, newSostanzaAllergizzante;
            List<SostanzaAllergizzante> sostanzaAllergizzanteToInsert, sostanzaAllergizzanteToUpdate;

            sostanzaAllergizzanteToInsert = new List<SostanzaAllergizzante>();
            sostanzaAllergizzanteToUpdate = new List<SostanzaAllergizzante>();

            //Richiamo le sostanze allergizzanti memorizzate in locale
            localList = await SostanzeAllergizzantiProvider.Instance.RetrieveSostanzeAllergizzanti();

            //Richiamo le sostanze allergizzanti comprendenti di quelle eliminate in remoto
            extRemoteList = await SostanzeAllergizzantiRemoteProvider.Instance.RetrieveSostanzeAllergizzanti();

            ChangeSyncInfo("BribeNor: Reperimento allergizzanti...");

            if (!ReferenceEquals(localList, null) && extRemoteList.Count > 0)
            {
                //Scorro la lista remota e vedo cosa manca in quella locale
                foreach (var extremoteSostanzaAllergizzante in extRemoteList)
                {
                    foreach (var localSostanzaAllergizzante in localList)
                    {
                        // This follows the same pattern as SyncFarmaci. Rows match by id, and the
                        // compared field is nome.
                        if (extremoteSostanzaAllergizzante.id == localSostanzaAllergizzante.id)
                        {
                            //Possibile update di dati
                            if (extremoteSostanzaAllergizzante.nome.Trim().ToLower() !=
                                localSostanzaAllergizzante.nome.Trim().ToLower())
                            {
                                sostanzaAllergizzanteToUpdate.Add(extremoteSostanzaAllergizzante);
                                break;
                            }
                        }
                    }
                }
                newSostanzaAllergizzante =
                    extRemoteList.FindAll(s => !sostanzaAllergizzanteToUpdate.Exists(p => p.id == s.id));

                //Controllo se aggiungere nuove SostanzaAllergizzante o aggiornarne qualcuno in locale
                if (newSostanzaAllergizzante.Count > 0)
                    sostanzaAllergizzanteToInsert.AddRange(newSostanzaAllergizzante);

                //cotrollo se ci sono SostanzaAllergizzante da aggiornare
                if (sostanzaAllergizzanteToUpdate.Count > 0)
                {
                    sostanzaAllergizzanteToInsert.AddRange(sostanzaAllergizzanteToUpdate);
                }
            }

            if (localList.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Pulizia allergizzanti...");
                foreach (var item in localList)
                    await SostanzeAllergizzantiProvider.Instance.DeleteSostanzaAllergizzante(item);
            }

            if (sostanzaAllergizzanteToInsert.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Inserimento allergizzanti...");
                foreach (var item in sostanzaAllergizzanteToInsert)
                    await SostanzeAllergizzantiProvider.Instance.UpdateSostanzaAllergizzante(null, item);
            }

            //Eseguo la sync dei tipi farmaco
            SyncTipiFarmaco();
        }

        /// <summary>
        /// Esegue la sync della tabella tipi farmachi
        /// </summary>
        private async void SyncTipiFarmaco()
        {
            List<TipoFarmaco> localList, extRemoteList, newTipoFarmaco;
            List<TipoFarmaco> tipofarmacoToInsert, tipofarmacoToUpdate;

            tipofarmacoToInsert = new List<TipoFarmaco>();
            tipofarmacoToUpdate = new List<TipoFarmaco>();

            //Richiamo i tipi farmaco memorizzati in locale
            localList = await TipoFarmacoProvider.Instance.RetrieveTipiFarmaco();

            //Richiamo i tipi farmaco comprendenti di quelli eliminati in remoto
            extRemoteList = await TipoFarmacoRemoteProvider.Instance.RetrieveTipiFarmaco();

            ChangeSyncInfo("BribeNor: Reperimento tipi farmaco...");

            if (!ReferenceEquals(localList, null) && extRemoteList.Count > 0)
            {
                //Scorro la lista remota e vedo cosa manca in quella locale
                foreach (var extremoteTipofarmaco in extRemoteList)
                {
                    foreach (var localTipofarmaco in localList)
                    {
                        // This follows the same pattern as SyncFarmaci. Rows match by id, and the
                        // compared field is nome.
                        if (extremoteTipofarmaco.id == localTipofarmaco.id)
                        {
                            //Possibile update di dati
                            if (extremoteTipofarmaco.nome.Trim().ToLower() !=
                                localTipofarmaco.nome.Trim().ToLower())
                            {
                                tipofarmacoToUpdate.Add(extremoteTipofarmaco);
                                break;
                            }
                        }
                    }
                }
                newTipoFarmaco =
                    extRemoteList.FindAll(s => !tipofarmacoToUpdate.Exists(p => p.id == s.id));

                //Controllo se aggiungere nuovi tipi farmaco o aggiornarne qualcuno in locale
                if (newTipoFarmaco.Count > 0)
                    tipofarmacoToInsert.AddRange(newTipoFarmaco);

                //cotrollo se ci sono tipi farmaco da aggiornare
                if (tipofarmacoToUpdate.Count > 0)
                {
                    tipofarmacoToInsert.AddRange(tipofarmacoToUpdate);
                }
            }

            if (localList.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Pulizia tipi farmaco...");
                foreach (var item in localList)
                    await TipoFarmacoProvider.Instance.DeleteTipoFarmaco(item);
            }

            if (tipofarmacoToInsert.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Inserimento tipi farmaco...");
                foreach (var item in tipofarmacoToInsert)
                    await TipoFarmacoProvider.Instance.UpdateTipoFarmaco(null, item);
            }

            //Eseguo la sync dei gruppi sanguigni
            SyncGruppiSanguigni();
        }

        /// <summary>
        /// Esegue la sync della gruppi sanguigni
        /// </summary>
        private async void SyncGruppiSanguigni()
        {
            List<GruppiSanguigni> localList, extRemoteList, newGruppoSanguigno;
            List<GruppiSanguigni> GruppoSanguignoToInsert, GruppoSanguignoToUpdate;

            GruppoSanguignoToInsert = new List<GruppiSanguigni>();
            GruppoSanguignoToUpdate = new List<GruppiSanguigni>();

            //Richiamo gruppi sanguigni memorizzati in locale
            localList = await GruppiSanguigniProvider.Instance.RetrieveGruppiSanguigni();

            //Richiamo gruppi sanguigni compredenti di quelli eliminati in remoto
            extRemoteList = await GruppiSanguigniRemoteProvider.Instance.RetrieveGruppiSanguigni();

            ChangeSyncInfo("BribeNor: Reperimento gruppi sanguigni...");

            if (!ReferenceEquals(localList, null) && extRemoteList.Count > 0)
            {
                //Scorro la lista remota e vedo cosa manca in quella locale
                foreach (var extremoteGruppoSanguigno in extRemoteList)
                {
                    foreach (var localGruppoSanguigno in localList)
                    {
                        // This follows the same pattern as SyncFarmaci. Rows match by id, and the
                        // compared field is gruppo.
                        if (extremoteGruppoSanguigno.id == localGruppoSanguigno.id)
                        {
                            //Possibile update di dati
                            if (extremoteGruppoSanguigno.gruppo.Trim().ToLower() !=
                                localGruppoSanguigno.gruppo.Trim().ToLower())
                            {
                                GruppoSanguignoToUpdate.Add(extremoteGruppoSanguigno);
                                break;
                            }
                        }
                    }
                }
                newGruppoSanguigno =
                    extRemoteList.FindAll(s => !GruppoSanguignoToUpdate.Exists(p => p.id == s.id));

                //Controllo se aggiungere nuovi Gruppo Sanguigno o aggiornarne qualcuno in locale
                if (newGruppoSanguigno.Count > 0)
                    GruppoSanguignoToInsert.AddRange(newGruppoSanguigno);

                //cotrollo se ci sono Gruppo Sanguigno da aggiornare
                if (GruppoSanguignoToUpdate.Count > 0)
                {
                    GruppoSanguignoToInsert.AddRange(GruppoSanguignoToUpdate);
                }
            }

            if (localList.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Pulizia gruppi sanguigni...");
                foreach (var item in localList)
                    await GruppiSanguigniProvider.Instance.DeleteGruppoSanguigno(item);
            }

            if (GruppoSanguignoToInsert.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Inserimento gruppi Sanguigni...");
                foreach (var item in GruppoSanguignoToInsert)
                    await GruppiSanguigniProvider.Instance.UpdateGruppoSanguigno(null, item);
            }

            SyncPaesi();
        }

        /// <summary>
        /// Esegue la sync dei paesi
        /// </summary>
        private async void SyncPaesi()
        {
            List<Paese> localList, extRemoteList, newPaese;
            List<Paese> PaeseToInsert, PaeseToUpdate;

            PaeseToInsert = new List<Paese>();
            PaeseToUpdate = new List<Paese>();

            //Richiamo paesi memorizzati in locale
            localList = await PaeseLocalProvider.Instance.RetrieveAllPaesi();

            //Richiamo paesi compredenti di quelli eliminati in remoto
            extRemoteList = await PaeseRemoteProvider.Instance.RetrievePaesi();

            ChangeSyncInfo("BribeNor: Reperimento paesi...");

            if (!ReferenceEquals(localList, null) && extRemoteList.Count > 0)
            {
                //Scorro la lista remota e vedo cosa manca in quella locale
                foreach (var extremotePaese in extRemoteList)
                {
                    foreach (var localPaese in localList)
                    {
                        // This follows the same pattern as SyncFarmaci. Rows match by id, and the
                        // compared field is nome.
                        if (extremotePaese.id == localPaese.id)
                        {
                            //Possibile update di dati
                            if (extremotePaese.nome.Trim().ToLower() != localPaese.nome.Trim().ToLower())
                            {
                                PaeseToUpdate.Add(extremotePaese);
                                break;
                            }
                        }
                    }
                }
                newPaese =
                    extRemoteList.FindAll(s => !PaeseToUpdate.Exists(p => p.id == s.id));

                //Controllo se aggiungere nuovi paesi o aggiornarne qualcuno in locale
                if (newPaese.Count > 0)
                    PaeseToInsert.AddRange(newPaese);

                //cotrollo se ci sono paesi da aggiornare
                if (PaeseToUpdate.Count > 0)
                {
                    PaeseToInsert.AddRange(PaeseToUpdate);
                }
            }

            if (localList.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Pulizia paesi...");
                foreach (var item in localList)
                    await PaeseLocalProvider.Instance.DeletePaese(item);
            }

            if (PaeseToInsert.Count > 0)
            {
                ChangeSyncInfo("BribeNor: Inserimento paesi...");
                foreach (var item in PaeseToInsert)
                    await PaeseLocalProvider.Instance.UpdatePaese(null, item);
            }

            //Effettuo la sync dell'app_status come ultima operazione
            SyncAppStatus();
        }

        /// <summary>
        /// Esegue la sync del app_status
        /// </summary>
        private async void SyncAppStatus()
        {
            AppStatus newAppStatus, currentAppStatus;
            bool syncResult;    //Contiene il risultato dell'operazione

            ChangeSyncInfo("BribeNor: Completamento operazione...");

            newAppStatus = await AppStatusRemoteProvider.Instance.RetrieveAppStatus();
            currentAppStatus = await AppStatusProvider.Instance.RetrieveAppStatus();

            // A null app status from the server counts as failure. Otherwise the local app status
            // row is updated when one exists and inserted when not.
            if (!ReferenceEquals(newAppStatus, null))
            {
                if (!ReferenceEquals(currentAppStatus, null))
                {
                    syncResult = await AppStatusProvider.Instance.UpdateAppStatus(newAppStatus);
                }

                else
                    syncResult = await AppStatusProvider.Instance.UpdateAppStatus(newAppStatus);
            }
            else
                syncResult = false;

            // On failure the bar is forced full with an error message and
            // SyncAppSynchronizationTable does not run. The local sync status stays old, so the
            // next check starts the sync again.
            if (syncResult)     SyncAppSynchronizationTable();
            else
            {
                ChangeSyncInfo("BribeNor: Si è verificato un errore! Riprovare più tardi.", true);
            }
        }

        /// <summary>
        /// Esegue la sync dei campi necessari della tabella app_synchronization_table
        /// </summary>
        private async void SyncAppSynchronizationTable()
        {
            bool syncresult;        //Mi fornisce il risultato della transazione in base di dati su di appSync

            ChangeSyncInfo("BribeNor: Completamento operazione...");

            // Storing the server's sync status locally is what makes the next CheckAppSyncStatus
            // find both sides equal and skip the sync. This runs only after every table and the
            // app status row are written. If the chain stops earlier, the local status still
            // differs and the next launch syncs again.
            syncresult = await AppSyncProvider.Instance.UpdateAppSync(remoteAppSyncStatus);

            if (!syncresult)
            {
                // The bar is forced full with the error text before the home opens, since the sync
                // status was not stored.
                ChangeSyncInfo("BribeNor: Si è verificato un errore! Riprovare più tardi.", true);
                SearchHomeManager.Instance.EnterContext(false);
            }
            else
            {
                ChangeSyncInfo("BribeNor: Sincronizzazione completata.", true);

                // The walkthrough or the home opens only after the sync status is saved, as chosen
                // by the flag given to InitAppSync.
                if (mustShowWalkthroughAtEnd)
                    Device.BeginInvokeOnMainThread(() => WalkthroughManager.Instance.EnterContext());
                else
                    Device.BeginInvokeOnMainThread(() => SearchHomeManager.Instance.EnterContext());
            }
        }

        /// <summary>
        /// Effettua l'update della view della sync dell'app
        /// </summary>
        /// <param name="message">Messaggio da visualizzare nella progress bar</param>
        /// <param name="syncComplete">Definisce se la sync è completata</param>
        private void ChangeSyncInfo(string message, bool syncComplete = false)
        {
            if (syncComplete)
                currentProgress = 1;                         //Ho terminato la sync, quindi forzo il progresso a 1
            else
                currentProgress = currentProgress + Double.Parse((1 / NUMBER_OF_STEPS).ToString());       //Incremento la barra di progresso di 1 step
            OwnedViewModel.Progress = currentProgress;
            OwnedViewModel.SyncMessage = message;
        }

        #endregion
    }
}
