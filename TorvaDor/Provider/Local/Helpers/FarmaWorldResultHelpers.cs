using TorvaDor.Storable;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaDor.Provider.Local.Helpers
{
    /// <summary>
    /// Each method runs the same two-stage pick on a different name field of StorableFarmaWorld.
    /// The class holds no state, and no method modifies the items list it is given.
    /// </summary>
    public class FarmaWorldResultHelpers
    {
        public FarmaWorldResultHelpers()
        {
            
        }

        /// <summary>
        /// Match Italian Element
        /// </summary>
        public StorableFarmaWorld MatchFarmacoIta(List<StorableFarmaWorld> items, string chiaveRicerca)
        {
            // This placeholder is never returned, because every branch below assigns toReturnItem.
            // The result is always one of the records in items, returned by reference.
            var toReturnItem = new StorableFarmaWorld();

            // Records are keyed by reference, so items must not list the same record twice.
            // Dictionary.Add throws ArgumentException on a repeated key.
            Dictionary<StorableFarmaWorld, int> itemWithMatchIndex = new Dictionary<StorableFarmaWorld, int>();
             

            // items must hold at least one record, because the Min taken after this loop throws
            // InvalidOperationException on an empty sequence.
            foreach (var item in items)
            {
                // Every nomeFarmacoIta and chiaveRicerca must be non-null. Both are lower-cased,
                // as in the provider's query, so "aspirina" matches "ASPIRINA".
                var indiceOccorrenza = item.nomeFarmacoIta.ToLower().IndexOf(chiaveRicerca.ToLower());
                itemWithMatchIndex.Add(item, indiceOccorrenza);
            }
            //faccio l'estrazione solo dei risultati con l'indice minimo

            var minValue = itemWithMatchIndex.Values.Min();

            // This collects every record whose match index equals the smallest. minValue is taken
            // from these same values, so at least one record always qualifies and the Count == 0
            // branch below is never taken.
            List<StorableFarmaWorld> itemsMatchedValue = new List<StorableFarmaWorld>();
            foreach (var element in itemWithMatchIndex.Keys)
            {
                if (itemWithMatchIndex[element] == minValue)
                {
                    itemsMatchedValue.Add(element);
                }
            }

            if (itemsMatchedValue.Count == 0)
            {
                //Logica di MAtch non dovrebbe mai accedere a questo punto
                toReturnItem = items.First();
            }
            else if (itemsMatchedValue.Count == 1)
            {
                // A single record at the smallest index wins outright. The comma-part tie-break
                // runs only when several records share that index.
                toReturnItem = itemsMatchedValue.First();

            }
            else if (itemsMatchedValue.Count > 1) //ho più risultati parzialmente corrispondenti devo fare un controllo di match migliore per ogni sottostringa
            {
                // Tie-break score for each record: the shortest length left in any comma-separated
                // part of its name after the search term is deleted. Example: for the term
                // "ASPIRINA", the names "ASPIRINA,ASA" and "ASPIRINA C" both match at index 0. The
                // first name's parts leave lengths 0 and 3, so it scores 0. The second leaves "
                // C", so it scores 2. The first record wins.
                Dictionary<StorableFarmaWorld, int> mediummatch = new Dictionary<StorableFarmaWorld, int>();

                foreach (var element in itemsMatchedValue)
                {
                    // Split always returns at least one part, so this starting value is always
                    // replaced by a real length.
                    int minlenghtofsubstring = 100000;


                    List<string> subStrings = new List<string>();
                    // Parts are not trimmed, so the space after a comma counts. In "X, ASPIRINA"
                    // the second part leaves " ", which scores 1 rather than 0.
                    subStrings = element.nomeFarmacoIta.Split(new Char[] { ',' }).ToList();

                    //inizializzo con un intero di lungh non raggiungibile
                    foreach (var subitem in subStrings)
                    {
                        // Replace removes every occurrence of the term, so "ABAB" with the term
                        // "AB" leaves length 0. It throws ArgumentException when chiaveRicerca is
                        // empty, so the term must be non-empty whenever a tie reaches this step.
                        string comparable = subitem.ToLower().Replace(chiaveRicerca.ToLower(), string.Empty);
                        if (comparable.Length < minlenghtofsubstring)
                        {
                            minlenghtofsubstring = comparable.Length;
                        }
                    }
                    mediummatch.Add(element, minlenghtofsubstring); //la sottostringa con lunghezza piu breve è quella piu simile alla chiave di ricerca.
                }


                //seleziono l' elemento con minvalue
                var minvalue2 = mediummatch.Values.Min();
                // This collects the records sharing the lowest score. minvalue2 comes from the
                // same values, so the list is never empty.
                List<StorableFarmaWorld> searchPreciseresult = new List<StorableFarmaWorld>();
                foreach (var item in mediummatch.Keys)
                {
                    if (mediummatch[item] == minvalue2)
                    {
                        searchPreciseresult.Add(item);
                    }
                }
                if (searchPreciseresult.Count == 0)
                {
                    //Logica di MAtch non dovrebbe mai accedere a questo punto
                    toReturnItem = items.First();
                }
                else if (searchPreciseresult.Count >= 1)
                {
                    // Among equal scores, the record the dictionary enumerates first is returned.
                    // Nothing else about the tied records is compared.
                    toReturnItem = searchPreciseresult.First();

                }
            }

            return toReturnItem;
        }
        /// <summary>
        /// Match Farmaco Francia
        /// </summary>
        public StorableFarmaWorld MatchFarmacoFr(List<StorableFarmaWorld> items, string chiaveRicerca)
        {
            // This is never returned, because each branch assigns one of the records from items.
            var toReturnItem = new StorableFarmaWorld();
            Dictionary<StorableFarmaWorld, int> itemWithMatchIndex = new Dictionary<StorableFarmaWorld, int>();


            foreach (var item in items)
            {
                // This is the same two-stage pick as MatchFarmacoIta, reading nomeFarmacoFr. The
                // same rules apply: items must be non-empty with no repeated record, names and
                // term must be non-null, and the term must be non-empty when a tie occurs.
                var indiceOccorrenza = item.nomeFarmacoFr.ToLower().IndexOf(chiaveRicerca.ToLower());
                itemWithMatchIndex.Add(item, indiceOccorrenza);
            }
            //faccio l'estrazione solo dei risultati con l'indice minimo

            var minValue = itemWithMatchIndex.Values.Min();

            List<StorableFarmaWorld> itemsMatchedValue = new List<StorableFarmaWorld>();
            foreach (var element in itemWithMatchIndex.Keys)
            {
                if (itemWithMatchIndex[element] == minValue)
                {
                    itemsMatchedValue.Add(element);
                }
            }

            if (itemsMatchedValue.Count == 0)
            {
                //Logica di MAtch non dovrebbe mai accedere a questo punto
                toReturnItem = items.First();
            }
            else if (itemsMatchedValue.Count == 1)
            {
                toReturnItem = itemsMatchedValue.First();

            }
            else if (itemsMatchedValue.Count > 1) //ho più risultati parzialmente corrispondenti devo fare un controllo di match migliore per ogni sottostringa
            {
                Dictionary<StorableFarmaWorld, int> mediummatch = new Dictionary<StorableFarmaWorld, int>();

                foreach (var element in itemsMatchedValue)
                {
                    int minlenghtofsubstring = 100000;
                    List<string> subStrings = new List<string>();
                    // The tie-break must split the same field the first stage searched. Otherwise
                    // records would be scored on a name they were not matched on.
                    subStrings = element.nomeFarmacoFr.Split(new Char[] { ',' }).ToList();

                    //inizializzo con un intero di lungh non raggiungibile
                    foreach (var subitem in subStrings)
                    {
                        string comparable = subitem.ToLower().Replace(chiaveRicerca.ToLower(), string.Empty);
                        if (comparable.Length < minlenghtofsubstring)
                        {
                            minlenghtofsubstring = comparable.Length;
                        }
                    }
                    mediummatch.Add(element, minlenghtofsubstring); //la sottostringa con lunghezza piu breve è quella piu simile alla chiave di ricerca.

                }
                //seleziono l' elemento con minvalue
                var minvalue2 = mediummatch.Values.Min();
                List<StorableFarmaWorld> searchPreciseresult = new List<StorableFarmaWorld>();
                foreach (var item in mediummatch.Keys)
                {
                    if (mediummatch[item] == minvalue2)
                    {
                        searchPreciseresult.Add(item);
                    }
                }
                if (searchPreciseresult.Count == 0)
                {
                    //Logica di MAtch non dovrebbe mai accedere a questo punto
                    toReturnItem = items.First();
                }
                else if (searchPreciseresult.Count >= 1)
                {
                    toReturnItem = searchPreciseresult.First();

                }
            }

            return toReturnItem;
        }
        /// <summary>
        /// Match Farmaco Germania
        /// </summary>
        public StorableFarmaWorld MatchFarmacoGer(List<StorableFarmaWorld> items, string chiaveRicerca)
        {
            var toReturnItem = new StorableFarmaWorld();
            Dictionary<StorableFarmaWorld, int> itemWithMatchIndex = new Dictionary<StorableFarmaWorld, int>();


            foreach (var item in items)
            {
                // This is the same two-stage pick as MatchFarmacoIta, on nomeFarmacoGer. items
                // must be non-empty with no record listed twice, and nomeFarmacoGer and
                // chiaveRicerca must be non-null.
                var indiceOccorrenza = item.nomeFarmacoGer.ToLower().IndexOf(chiaveRicerca.ToLower());
                itemWithMatchIndex.Add(item, indiceOccorrenza);
            }
            //faccio l'estrazione solo dei risultati con l'indice minimo

            var minValue = itemWithMatchIndex.Values.Min();

            List<StorableFarmaWorld> itemsMatchedValue = new List<StorableFarmaWorld>();
            foreach (var element in itemWithMatchIndex.Keys)
            {
                if (itemWithMatchIndex[element] == minValue)
                {
                    itemsMatchedValue.Add(element);
                }
            }

            if (itemsMatchedValue.Count == 0)
            {
                //Logica di MAtch non dovrebbe mai accedere a questo punto
                toReturnItem = items.First();
            }
            else if (itemsMatchedValue.Count == 1)
            {
                toReturnItem = itemsMatchedValue.First();

            }
            else if (itemsMatchedValue.Count > 1) //ho più risultati parzialmente corrispondenti devo fare un controllo di match migliore per ogni sottostringa
            {
                Dictionary<StorableFarmaWorld, int> mediummatch = new Dictionary<StorableFarmaWorld, int>();

                foreach (var element in itemsMatchedValue)
                {
                    int minlenghtofsubstring = 100000;
                    List<string> subStrings = new List<string>();
                    // The split must use nomeFarmacoGer, the field searched above, so the score
                    // and the match index describe the same name.
                    subStrings = element.nomeFarmacoGer.Split(new Char[] { ',' }).ToList();

                    //inizializzo con un intero di lungh non raggiungibile
                    foreach (var subitem in subStrings)
                    {
                        // An empty chiaveRicerca makes Replace throw here, so ties need a
                        // non-empty term.
                        string comparable = subitem.ToLower().Replace(chiaveRicerca.ToLower(), string.Empty);
                        if (comparable.Length < minlenghtofsubstring)
                        {
                            minlenghtofsubstring = comparable.Length;
                        }
                    }
                    mediummatch.Add(element, minlenghtofsubstring); //la sottostringa con lunghezza piu breve è quella piu simile alla chiave di ricerca.

                }
                //seleziono l' elemento con minvalue
                var minvalue2 = mediummatch.Values.Min();
                List<StorableFarmaWorld> searchPreciseresult = new List<StorableFarmaWorld>();
                foreach (var item in mediummatch.Keys)
                {
                    if (mediummatch[item] == minvalue2)
                    {
                        searchPreciseresult.Add(item);
                    }
                }
                if (searchPreciseresult.Count == 0)
                {
                    //Logica di MAtch non dovrebbe mai accedere a questo punto
                    toReturnItem = items.First();
                }
                else if (searchPreciseresult.Count >= 1)
                {
                    toReturnItem = searchPreciseresult.First();

                }
            }

            return toReturnItem;
        }
        /// <summary>
        /// match farmaci uk
        /// </summary>
        public StorableFarmaWorld MatchFarmacoUk(List<StorableFarmaWorld> items, string chiaveRicerca)
        {
            var toReturnItem = new StorableFarmaWorld();
            Dictionary<StorableFarmaWorld, int> itemWithMatchIndex = new Dictionary<StorableFarmaWorld, int>();


            foreach (var item in items)
            {
                // This is the same two-stage pick as MatchFarmacoIta, on nomeFarmacoUk. items must
                // be non-empty with no record repeated, and nomeFarmacoUk and chiaveRicerca must
                // be non-null.
                var indiceOccorrenza = item.nomeFarmacoUk.ToLower().IndexOf(chiaveRicerca.ToLower());
                itemWithMatchIndex.Add(item, indiceOccorrenza);
            }
            //faccio l'estrazione solo dei risultati con l'indice minimo

            var minValue = itemWithMatchIndex.Values.Min();

            List<StorableFarmaWorld> itemsMatchedValue = new List<StorableFarmaWorld>();
            foreach (var element in itemWithMatchIndex.Keys)
            {
                if (itemWithMatchIndex[element] == minValue)
                {
                    itemsMatchedValue.Add(element);
                }
            }

            if (itemsMatchedValue.Count == 0)
            {
                //Logica di MAtch non dovrebbe mai accedere a questo punto
                toReturnItem = items.First();
            }
            else if (itemsMatchedValue.Count == 1)
            {
                toReturnItem = itemsMatchedValue.First();

            }
            else if (itemsMatchedValue.Count > 1) //ho più risultati parzialmente corrispondenti devo fare un controllo di match migliore per ogni sottostringa
            {
                Dictionary<StorableFarmaWorld, int> mediummatch = new Dictionary<StorableFarmaWorld, int>();

                foreach (var element in itemsMatchedValue)
                {
                    int minlenghtofsubstring = 100000;
                    List<string> subStrings = new List<string>();
                    // The tie-break splits nomeFarmacoUk, the same field matched above. Untrimmed
                    // spaces after commas add to the score.
                    subStrings = element.nomeFarmacoUk.Split(new Char[] { ',' }).ToList();

                    //inizializzo con un intero di lungh non raggiungibile
                    foreach (var subitem in subStrings)
                    {
                        // Replace throws on an empty chiaveRicerca, so any tie needs a non-empty
                        // term.
                        string comparable = subitem.ToLower().Replace(chiaveRicerca.ToLower(), string.Empty);
                        if (comparable.Length < minlenghtofsubstring)
                        {
                            minlenghtofsubstring = comparable.Length;
                        }
                    }
                    mediummatch.Add(element, minlenghtofsubstring); //la sottostringa con lunghezza piu breve è quella piu simile alla chiave di ricerca.

                }
                //seleziono l' elemento con minvalue
                var minvalue2 = mediummatch.Values.Min();
                List<StorableFarmaWorld> searchPreciseresult = new List<StorableFarmaWorld>();
                foreach (var item in mediummatch.Keys)
                {
                    if (mediummatch[item] == minvalue2)
                    {
                        searchPreciseresult.Add(item);
                    }
                }
                if (searchPreciseresult.Count == 0)
                {
                    //Logica di MAtch non dovrebbe mai accedere a questo punto
                    toReturnItem = items.First();
                }
                else if (searchPreciseresult.Count >= 1)
                {
                    toReturnItem = searchPreciseresult.First();

                }
            }

            return toReturnItem;
        }
        /// <summary>
        /// match farmaci Usa
        /// </summary>
        public StorableFarmaWorld MatchFarmacoUsa(List<StorableFarmaWorld> items, string chiaveRicerca)
        {
            var toReturnItem = new StorableFarmaWorld();
            Dictionary<StorableFarmaWorld, int> itemWithMatchIndex = new Dictionary<StorableFarmaWorld, int>();


            foreach (var item in items)
            {
                // This is the same two-stage pick as MatchFarmacoIta, on nomeFarmacoUsa. It needs
                // a non-empty items list with no repeats and non-null nomeFarmacoUsa and
                // chiaveRicerca.
                var indiceOccorrenza = item.nomeFarmacoUsa.ToLower().IndexOf(chiaveRicerca.ToLower());
                itemWithMatchIndex.Add(item, indiceOccorrenza);
            }
            //faccio l'estrazione solo dei risultati con l'indice minimo

            var minValue = itemWithMatchIndex.Values.Min();

            List<StorableFarmaWorld> itemsMatchedValue = new List<StorableFarmaWorld>();
            foreach (var element in itemWithMatchIndex.Keys)
            {
                if (itemWithMatchIndex[element] == minValue)
                {
                    itemsMatchedValue.Add(element);
                }
            }

            if (itemsMatchedValue.Count == 0)
            {
                //Logica di MAtch non dovrebbe mai accedere a questo punto
                toReturnItem = items.First();
            }
            else if (itemsMatchedValue.Count == 1)
            {
                toReturnItem = itemsMatchedValue.First();

            }
            else if (itemsMatchedValue.Count > 1) //ho più risultati parzialmente corrispondenti devo fare un controllo di match migliore per ogni sottostringa
            {
                Dictionary<StorableFarmaWorld, int> mediummatch = new Dictionary<StorableFarmaWorld, int>();

                foreach (var element in itemsMatchedValue)
                {
                    int minlenghtofsubstring = 100000;
                    List<string> subStrings = new List<string>();
                    // The tie-break splits nomeFarmacoUsa, the field the match index came from, so
                    // both stages judge one name.
                    subStrings = element.nomeFarmacoUsa.Split(new Char[] { ',' }).ToList();

                    //inizializzo con un intero di lungh non raggiungibile
                    foreach (var subitem in subStrings)
                    {
                        // An empty chiaveRicerca makes Replace throw here whenever records tie on
                        // index.
                        string comparable = subitem.ToLower().Replace(chiaveRicerca.ToLower(), string.Empty);
                        if (comparable.Length < minlenghtofsubstring)
                        {
                            minlenghtofsubstring = comparable.Length;
                        }
                    }
                    mediummatch.Add(element, minlenghtofsubstring); //la sottostringa con lunghezza piu breve è quella piu simile alla chiave di ricerca.

                }
                //seleziono l' elemento con minvalue
                var minvalue2 = mediummatch.Values.Min();
                List<StorableFarmaWorld> searchPreciseresult = new List<StorableFarmaWorld>();
                foreach (var item in mediummatch.Keys)
                {
                    if (mediummatch[item] == minvalue2)
                    {
                        searchPreciseresult.Add(item);
                    }
                }
                if (searchPreciseresult.Count == 0)
                {
                    //Logica di MAtch non dovrebbe mai accedere a questo punto
                    toReturnItem = items.First();
                }
                else if (searchPreciseresult.Count >= 1)
                {
                    toReturnItem = searchPreciseresult.First();

                }
            }

            return toReturnItem;
        }
        /// <summary>
        /// Match Farmaco Cuba
        /// </summary>
        public StorableFarmaWorld MatchFarmacoCuba(List<StorableFarmaWorld> items, string chiaveRicerca)
        {
            var toReturnItem = new StorableFarmaWorld();
            Dictionary<StorableFarmaWorld, int> itemWithMatchIndex = new Dictionary<StorableFarmaWorld, int>();
            
            foreach (var item in items)
            {
                // This is the same two-stage pick as MatchFarmacoIta, on nomeFarmacoCub. items
                // must be non-empty without repeated records, and nomeFarmacoCub and chiaveRicerca
                // must be non-null.
                var indiceOccorrenza = item.nomeFarmacoCub.ToLower().IndexOf(chiaveRicerca.ToLower());
                itemWithMatchIndex.Add(item, indiceOccorrenza);
            }
            //faccio l'estrazione solo dei risultati con l'indice minimo

            var minValue = itemWithMatchIndex.Values.Min();

            List<StorableFarmaWorld> itemsMatchedValue = new List<StorableFarmaWorld>();
            foreach (var element in itemWithMatchIndex.Keys)
            {
                if (itemWithMatchIndex[element] == minValue)
                {
                    itemsMatchedValue.Add(element);
                }
            }

            if (itemsMatchedValue.Count == 0)
            {
                //Logica di MAtch non dovrebbe mai accedere a questo punto
                toReturnItem = items.First();
            }
            else if (itemsMatchedValue.Count == 1)
            {
                toReturnItem = itemsMatchedValue.First();

            }
            else if (itemsMatchedValue.Count > 1) //ho più risultati parzialmente corrispondenti devo fare un controllo di match migliore per ogni sottostringa
            {
                Dictionary<StorableFarmaWorld, int> mediummatch = new Dictionary<StorableFarmaWorld, int>();

                foreach (var element in itemsMatchedValue)
                {
                    int minlenghtofsubstring = 100000;
                    List<string> subStrings = new List<string>();
                    // The tie-break splits nomeFarmacoCub, keeping the score tied to the name that
                    // produced the match index.
                    subStrings = element.nomeFarmacoCub.Split(new Char[] { ',' }).ToList();

                    //inizializzo con un intero di lungh non raggiungibile
                    foreach (var subitem in subStrings)
                    {
                        // Replace throws on an empty chiaveRicerca, so a tie requires a non-empty
                        // term.
                        string comparable = subitem.ToLower().Replace(chiaveRicerca.ToLower(), string.Empty);
                        if (comparable.Length < minlenghtofsubstring)
                        {
                            minlenghtofsubstring = comparable.Length;
                        }
                    }
                    mediummatch.Add(element, minlenghtofsubstring); //la sottostringa con lunghezza piu breve è quella piu simile alla chiave di ricerca.

                }
                //seleziono l' elemento con minvalue
                var minvalue2 = mediummatch.Values.Min();
                List<StorableFarmaWorld> searchPreciseresult = new List<StorableFarmaWorld>();
                foreach (var item in mediummatch.Keys)
                {
                    if (mediummatch[item] == minvalue2)
                    {
                        searchPreciseresult.Add(item);
                    }
                }
                if (searchPreciseresult.Count == 0)
                {
                    //Logica di MAtch non dovrebbe mai accedere a questo punto
                    toReturnItem = items.First();
                }
                else if (searchPreciseresult.Count >= 1)
                {
                    toReturnItem = searchPreciseresult.First();

                }
            }

            return toReturnItem;
        }
        /// <summary>
        /// Match Farmaco Romania
        /// </summary>
        public StorableFarmaWorld MatchFarmacoRomania(List<StorableFarmaWorld> items, string chiaveRicerca)
        {
            var toReturnItem = new StorableFarmaWorld();

            Dictionary<StorableFarmaWorld, int> itemWithMatchIndex = new Dictionary<StorableFarmaWorld, int>();
           

            foreach (var item in items)
            {
                // This is the same two-stage pick as MatchFarmacoIta, on nomeFarmacoRom. It needs
                // a non-empty items list with no repeats and non-null nomeFarmacoRom and
                // chiaveRicerca.
                var indiceOccorrenza = item.nomeFarmacoRom.ToLower().IndexOf(chiaveRicerca.ToLower());
                itemWithMatchIndex.Add(item, indiceOccorrenza);
            }
            //faccio l'estrazione solo dei risultati con l'indice minimo

            var minValue = itemWithMatchIndex.Values.Min();

            List<StorableFarmaWorld> itemsMatchedValue = new List<StorableFarmaWorld>();
             foreach (var element in itemWithMatchIndex.Keys)
            {
                if (itemWithMatchIndex[element] == minValue)
                {
                    itemsMatchedValue.Add(element);
                }
            }

            if (itemsMatchedValue.Count == 0)
            {
                //Logica di MAtch non dovrebbe mai accedere a questo punto
                toReturnItem = items.First();
            }
            else if (itemsMatchedValue.Count == 1)
            {
                toReturnItem = itemsMatchedValue.First();

            }
            else if (itemsMatchedValue.Count > 1) //ho più risultati parzialmente corrispondenti devo fare un controllo di match migliore per ogni sottostringa
            {
                Dictionary<StorableFarmaWorld, int> mediummatch = new Dictionary<StorableFarmaWorld, int>();

                foreach (var element in itemsMatchedValue)
                {
                    int minlenghtofsubstring = 100000;
                    List<string> subStrings = new List<string>();
                    // The tie-break splits nomeFarmacoRom, the same field searched above, so index
                    // and score refer to one name.
                    subStrings = element.nomeFarmacoRom.Split(new Char[] { ',' }).ToList();

                    //inizializzo con un intero di lungh non raggiungibile
                    foreach (var subitem in subStrings)
                    {
                        // An empty chiaveRicerca makes Replace throw here when records tie.
                        string comparable = subitem.ToLower().Replace(chiaveRicerca.ToLower(), string.Empty);
                        if (comparable.Length < minlenghtofsubstring)
                        {
                            minlenghtofsubstring = comparable.Length;
                        }
                    }
                    mediummatch.Add(element, minlenghtofsubstring); //la sottostringa con lunghezza piu breve è quella piu simile alla chiave di ricerca.

                }
                //seleziono l' elemento con minvalue
                var minvalue2 = mediummatch.Values.Min();
                List<StorableFarmaWorld> searchPreciseresult = new List<StorableFarmaWorld>();
                foreach (var item in mediummatch.Keys)
                {
                    if (mediummatch[item] == minvalue2)
                    {
                        searchPreciseresult.Add(item);
                    }
                }
                if (searchPreciseresult.Count == 0)
                {
                    //Logica di MAtch non dovrebbe mai accedere a questo punto
                    toReturnItem = items.First();
                }
                else if (searchPreciseresult.Count >= 1)
                {
                    toReturnItem = searchPreciseresult.First();

                }
            }

            return toReturnItem;
        }
        /// <summary>
        /// Match Farmaco Russia
        /// </summary>
        public StorableFarmaWorld MatchFarmacoRussia(List<StorableFarmaWorld> items, string chiaveRicerca)
        {
            var toReturnItem = new StorableFarmaWorld();
            Dictionary<StorableFarmaWorld, int> itemWithMatchIndex = new Dictionary<StorableFarmaWorld, int>();


            foreach (var item in items)
            {
                // This is the same two-stage pick as MatchFarmacoIta, on nomeFarmacoRus. items
                // must be non-empty with no record listed twice, and nomeFarmacoRus and
                // chiaveRicerca must be non-null.
                var indiceOccorrenza = item.nomeFarmacoRus.ToLower().IndexOf(chiaveRicerca.ToLower());
                itemWithMatchIndex.Add(item, indiceOccorrenza);
            }
            //faccio l'estrazione solo dei risultati con l'indice minimo

            var minValue = itemWithMatchIndex.Values.Min();

            List<StorableFarmaWorld> itemsMatchedValue = new List<StorableFarmaWorld>();
            foreach (var element in itemWithMatchIndex.Keys)
            {
                if (itemWithMatchIndex[element] == minValue)
                {
                    itemsMatchedValue.Add(element);
                }
            }

            if (itemsMatchedValue.Count == 0)
            {
                //Logica di MAtch non dovrebbe mai accedere a questo punto
                toReturnItem = items.First();
            }
            else if (itemsMatchedValue.Count == 1)
            {
                toReturnItem = itemsMatchedValue.First();

            }
            else if (itemsMatchedValue.Count > 1) //ho più risultati parzialmente corrispondenti devo fare un controllo di match migliore per ogni sottostringa
            {
                Dictionary<StorableFarmaWorld, int> mediummatch = new Dictionary<StorableFarmaWorld, int>();

                foreach (var element in itemsMatchedValue)
                {
                    int minlenghtofsubstring = 100000;
                    List<string> subStrings = new List<string>();
                    // The tie-break splits nomeFarmacoRus, the field the match index came from.
                    subStrings = element.nomeFarmacoRus.Split(new Char[] { ',' }).ToList();

                    //inizializzo con un intero di lungh non raggiungibile
                    foreach (var subitem in subStrings)
                    {
                        // Replace throws on an empty chiaveRicerca, so ties need a non-empty term.
                        string comparable = subitem.ToLower().Replace(chiaveRicerca.ToLower(), string.Empty);
                        if (comparable.Length < minlenghtofsubstring)
                        {
                            minlenghtofsubstring = comparable.Length;
                        }
                    }
                    mediummatch.Add(element, minlenghtofsubstring); //la sottostringa con lunghezza piu breve è quella piu simile alla chiave di ricerca.

                }
                //seleziono l' elemento con minvalue
                var minvalue2 = mediummatch.Values.Min();
                List<StorableFarmaWorld> searchPreciseresult = new List<StorableFarmaWorld>();
                foreach (var item in mediummatch.Keys)
                {
                    if (mediummatch[item] == minvalue2)
                    {
                        searchPreciseresult.Add(item);
                    }
                }
                if (searchPreciseresult.Count == 0)
                {
                    //Logica di MAtch non dovrebbe mai accedere a questo punto
                    toReturnItem = items.First();
                }
                else if (searchPreciseresult.Count >= 1)
                {
                    toReturnItem = searchPreciseresult.First();

                }
            }

            return toReturnItem;
        }
        /// <summary>
        /// Match Farmaco Spagna
        /// </summary>
        public StorableFarmaWorld MatchFarmacoSpagna(List<StorableFarmaWorld> items, string chiaveRicerca)
        {
            var toReturnItem = new StorableFarmaWorld();
            Dictionary<StorableFarmaWorld, int> itemWithMatchIndex = new Dictionary<StorableFarmaWorld, int>();


            foreach (var item in items)
            {
                // This is the same two-stage pick as MatchFarmacoIta, on nomeFarmacoSp. It needs a
                // non-empty items list without repeats and non-null nomeFarmacoSp and
                // chiaveRicerca.
                var indiceOccorrenza = item.nomeFarmacoSp.ToLower().IndexOf(chiaveRicerca.ToLower());
                itemWithMatchIndex.Add(item, indiceOccorrenza);
            }
            //faccio l'estrazione solo dei risultati con l'indice minimo

            var minValue = itemWithMatchIndex.Values.Min();

            List<StorableFarmaWorld> itemsMatchedValue = new List<StorableFarmaWorld>();
            foreach (var element in itemWithMatchIndex.Keys)
            {
                if (itemWithMatchIndex[element] == minValue)
                {
                    itemsMatchedValue.Add(element);
                }
            }

            if (itemsMatchedValue.Count == 0)
            {
                //Logica di MAtch non dovrebbe mai accedere a questo punto
                toReturnItem = items.First();
            }
            else if (itemsMatchedValue.Count == 1)
            {
                toReturnItem = itemsMatchedValue.First();

            }
            else if (itemsMatchedValue.Count > 1) //ho più risultati parzialmente corrispondenti devo fare un controllo di match migliore per ogni sottostringa
            {
                Dictionary<StorableFarmaWorld, int> mediummatch = new Dictionary<StorableFarmaWorld, int>();

                foreach (var element in itemsMatchedValue)
                {
                    int minlenghtofsubstring = 100000;
                    List<string> subStrings = new List<string>();
                    // The tie-break splits nomeFarmacoSp, the same field searched above, so both
                    // stages judge one name.
                    subStrings = element.nomeFarmacoSp.Split(new Char[] { ',' }).ToList();

                    //inizializzo con un intero di lungh non raggiungibile
                    foreach (var subitem in subStrings)
                    {
                        // An empty chiaveRicerca makes Replace throw here whenever a tie occurs.
                        string comparable = subitem.ToLower().Replace(chiaveRicerca.ToLower(), string.Empty);
                        if (comparable.Length < minlenghtofsubstring)
                        {
                            minlenghtofsubstring = comparable.Length;
                        }
                    }
                    mediummatch.Add(element, minlenghtofsubstring); //la sottostringa con lunghezza piu breve è quella piu simile alla chiave di ricerca.

                }
                //seleziono l' elemento con minvalue
                var minvalue2 = mediummatch.Values.Min();
                List<StorableFarmaWorld> searchPreciseresult = new List<StorableFarmaWorld>();
                foreach (var item in mediummatch.Keys)
                {
                    if (mediummatch[item] == minvalue2)
                    {
                        searchPreciseresult.Add(item);
                    }
                }
                if (searchPreciseresult.Count == 0)
                {
                    //Logica di MAtch non dovrebbe mai accedere a questo punto
                    toReturnItem = items.First();
                }
                else if (searchPreciseresult.Count >= 1)
                {
                    toReturnItem = searchPreciseresult.First();

                }
            }

            return toReturnItem;
        }
        /// <summary>
        /// Match Farmaco Turchia
        /// </summary>
        public StorableFarmaWorld MatchFarmacoTurchia(List<StorableFarmaWorld> items, string chiaveRicerca)
        {
            var toReturnItem = new StorableFarmaWorld();
            Dictionary<StorableFarmaWorld, int> itemWithMatchIndex = new Dictionary<StorableFarmaWorld, int>();


            foreach (var item in items)
            {
                // This is the same two-stage pick as MatchFarmacoIta, on nomeFarmacoTur. items
                // must be non-empty with no repeated record, and nomeFarmacoTur and chiaveRicerca
                // must be non-null.
                var indiceOccorrenza = item.nomeFarmacoTur.ToLower().IndexOf(chiaveRicerca.ToLower());
                itemWithMatchIndex.Add(item, indiceOccorrenza);
            }
            //faccio l'estrazione solo dei risultati con l'indice minimo

            var minValue = itemWithMatchIndex.Values.Min();

            List<StorableFarmaWorld> itemsMatchedValue = new List<StorableFarmaWorld>();
            foreach (var element in itemWithMatchIndex.Keys)
            {
                if (itemWithMatchIndex[element] == minValue)
                {
                    itemsMatchedValue.Add(element);
                }
            }

            if (itemsMatchedValue.Count == 0)
            {
                //Logica di MAtch non dovrebbe mai accedere a questo punto
                toReturnItem = items.First();
            }
            else if (itemsMatchedValue.Count == 1)
            {
                toReturnItem = itemsMatchedValue.First();

            }
            else if (itemsMatchedValue.Count > 1) //ho più risultati parzialmente corrispondenti devo fare un controllo di match migliore per ogni sottostringa
            {
                Dictionary<StorableFarmaWorld, int> mediummatch = new Dictionary<StorableFarmaWorld, int>();

                foreach (var element in itemsMatchedValue)
                {
                    int minlenghtofsubstring = 100000;
                    List<string> subStrings = new List<string>();
                    // The tie-break splits nomeFarmacoTur, keeping the score tied to the name that
                    // gave the match index.
                    subStrings = element.nomeFarmacoTur.Split(new Char[] { ',' }).ToList();

                    //inizializzo con un intero di lungh non raggiungibile
                    foreach (var subitem in subStrings)
                    {
                        // Replace throws on an empty chiaveRicerca, so a tie requires a non-empty
                        // term.
                        string comparable = subitem.ToLower().Replace(chiaveRicerca.ToLower(), string.Empty);
                        if (comparable.Length < minlenghtofsubstring)
                        {
                            minlenghtofsubstring = comparable.Length;
                        }
                    }
                    mediummatch.Add(element, minlenghtofsubstring); //la sottostringa con lunghezza piu breve è quella piu simile alla chiave di ricerca.

                }
                //seleziono l' elemento con minvalue
                var minvalue2 = mediummatch.Values.Min();
                List<StorableFarmaWorld> searchPreciseresult = new List<StorableFarmaWorld>();
                foreach (var item in mediummatch.Keys)
                {
                    if (mediummatch[item] == minvalue2)
                    {
                        searchPreciseresult.Add(item);
                    }
                }
                if (searchPreciseresult.Count == 0)
                {
                    //Logica di MAtch non dovrebbe mai accedere a questo punto
                    toReturnItem = items.First();
                }
                else if (searchPreciseresult.Count >= 1)
                {
                    // Among equal scores, the record the dictionary enumerates first is returned.
                    toReturnItem = searchPreciseresult.First();

                }
            }

            return toReturnItem;
        }
    }
}
