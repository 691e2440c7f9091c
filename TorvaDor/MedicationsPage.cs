/*
 * Builds the medications results screen: the constructor picks one of two layout builders, either
 * a plain list of medications matching a search or a molecule view with its description and the
 * medications that contain it. Both builders assemble the same header, a home-icon tap area and a
 * logo tap area bound to commands, over a body, and split the page height between them with
 * proportional AbsoluteLayout bounds before assigning Content. Data arrives only through bindings
 * (Medications, MedicationSelected, MolecolaSelezionata.Funzione and two commands) resolved
 * against the page's BindingContext. List rows use CustomCell to show each medication's fields,
 * and the back button is routed to an event so a subscriber can take over navigation.
 */
using System;
using System.Linq;
using Xamarin.Forms;


namespace TorvaDor
{
    /// <summary>
    /// Keeps no state besides the back-button event; every control is created and wired in the
    /// constructor, so the layout is fixed at creation and later changes come only through
    /// bindings.
    /// </summary>
    public class MedicationsPage : ContentPage
    {
        /// <summary>
        /// noResult defaults to true, so a page built with no arguments shows the empty-result
        /// message; when false, the ListView bound to Medications is added instead. chiaveRicerca
        /// only goes into subtitle text, and isMoleculeContext selects which builder runs; each
        /// builder sets Content itself.
        /// </summary>
        public MedicationsPage(bool noResult = true, string chiaveRicerca = "", bool isMoleculeContext=false)
        {
            if (!isMoleculeContext)
            {
                BuildStandardMedicationsList(noResult, chiaveRicerca);
            }
            else
            {
                BuildMoleculeMedicationsList(noResult, chiaveRicerca);
            }
        }
        

        /// <summary>
        /// Lets a subscriber replace the default back navigation, as OnBackButtonPressed shows.
        /// </summary>
        public event EventHandler RaiseBackButtonPressed;

        /// <summary>
        /// Returning true tells Xamarin.Forms the press was handled, so with any subscriber
        /// attached the page is not popped automatically; with none, false lets the default
        /// behavior run.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            bool handled = false;

            if (RaiseBackButtonPressed != null)
            {
                RaiseBackButtonPressed(this, new EventArgs());
                handled = true;
            }


            return handled;
        }

        private void BuildMoleculeMedicationsList(bool noResult, string chiaveRicerca)
        {

            var device = XLabs.Ioc.Resolver.Resolve<XLabs.Platform.Device.IDevice>();
            var screenHeight = device.Display.Height;
            var screenWidth = device.Display.Width;


            #region INIT LAYOUT


            var mainLayout = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            #endregion

            #region HEADER

            #region SFONDO

            // Header background; its children are placed with AbsoluteLayoutFlags.All, so every
            // rectangle below is a fraction of the header's size.
            var HeaderBox = new AbsoluteLayout
            {
                BackgroundColor = Color.FromHex("#f18905"),
            };
            #endregion

            #region ICONA CASA
            var bottonHome = new Image();

            bottonHome.Source = Device.OnPlatform(ImageSource.FromFile("Icons/GoBackToHome.png"),
             ImageSource.FromFile("GoBackToHome.png"), null);

            // Empty layout used as the tap target for the home icon; it is added after the icon,
            // so it sits above it and takes taps over a wider area than the icon itself.
            var buttoContainer = new AbsoluteLayout();
            var tapGestureHome = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            // The command is bound by name, so it resolves against the BindingContext the page
            // passes down; until that context supplies GoToHomeCommand the tap does nothing.
            tapGestureHome.SetBinding(TapGestureRecognizer.CommandProperty, "GoToHomeCommand");
            buttoContainer.GestureRecognizers.Add(tapGestureHome);
            #endregion

            #region TITOLO HOME
            var titolo = new Image();

            titolo.Source = Device.OnPlatform(ImageSource.FromFile("Images/NavigationBar-TextLogo.png"),
             ImageSource.FromFile("NavigationBar_TextLogo.png"), null);

            var titoloContainer = new AbsoluteLayout();
            var tapGestureNavBar = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            // The logo area binds a different command, GoDirectlyToHome, from the home icon's
            // GoToHomeCommand.
            tapGestureNavBar.SetBinding(TapGestureRecognizer.CommandProperty, "GoDirectlyToHome");
            titoloContainer.GestureRecognizers.Add(tapGestureNavBar);
            #endregion

            // With proportional flags, position is (parent − child) × fraction: for height 0.3 and
            // y 0.725 the top lands at 0.7 × 0.725 = 0.5075 of the header height, so the logo
            // spans 0.5075 to 0.8075, centered horizontally by x 0.5.
            HeaderBox.Children.Add(titolo, new Rectangle(0.5, 0.725, 0.5, 0.3), AbsoluteLayoutFlags.All);
            // Height 1 makes the y value irrelevant ((1 − 1) × 0.725 = 0), so this tap area covers
            // the full header height over the middle 45% of the width, from 0.275 to 0.725,
            // slightly narrower than the logo image.
            HeaderBox.Children.Add(titoloContainer, new Rectangle(0.5, 0.725, 0.45, 1), AbsoluteLayoutFlags.All);
            // x 0.04 with width 0.2 gives a left offset of 0.8 × 0.04 = 0.032 of the header width;
            // vertically it matches the logo.
            HeaderBox.Children.Add(bottonHome, new Rectangle(0.04, 0.725, 0.2, 0.3), AbsoluteLayoutFlags.All);
            // Covers the left 30% at full height and, being added last, lies on top; in the strip
            // from 0.275 to 0.3 of the width it overlaps the logo area, so taps there go to
            // GoToHomeCommand.
            HeaderBox.Children.Add(buttoContainer, new Rectangle(0, 0, 0.3, 1), AbsoluteLayoutFlags.All);
            #endregion

            #region BODY BOX

            var displayBox = new AbsoluteLayout
            {
                BackgroundColor = Color.FromHex("#f2a003"),
            };


            // Vertical stack holding the title block, the molecule description and the results;
            // Spacing 20 separates these blocks while the inner stacks use tighter spacing.
            var BodyLayout = new StackLayout
            {
                Padding = new Thickness(10, 16, 10, 16),
                Spacing = 20,
                Orientation = StackOrientation.Vertical,
            };

            var BodyContainer = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 3,
            };

            var contextLabel =
                new TorvaDor.Controls.CustomLabel
                {
                    TextColor = Color.White, FontFamily = "EncodeSans-Thin", FontSize = 28, XAlign = TextAlignment.Center, Text = "Molecola",
                };
            // The selected molecule name is concatenated straight into the subtitle between
            // quotes.
            var searchLabel =
                new TorvaDor.Controls.CustomLabel
                {
                    TextColor = Color.White, FontFamily = "EncodeSans-Regular", FontSize = 14, XAlign = TextAlignment.Center, Text = "Hai selezionato: \"" + chiaveRicerca + "\"",
                };


            BodyContainer.Children.Add(contextLabel);
            BodyContainer.Children.Add(searchLabel);
            BodyLayout.Children.Add(BodyContainer);
            // HeightRequest 175 fixes the description block's height, and the ScrollView inside
            // lets a long description scroll within it instead of pushing the medication section
            // down.
            var moleculeInfoContainer = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 3,
                HeightRequest = 175,
            };
            var infoLabel =
new TorvaDor.Controls.CustomLabel
{
    Text = "Cenni su struttura e azione",
    FontFamily = "EncodeSans-Bold",
    FontSize = 16,
    TextColor = Color.White,
};
            var infoViewLabel =
new TorvaDor.Controls.CustomLabel { FontFamily = "EncodeSans-Regular", FontSize = 16, TextColor = Color.White };
            var sv = new ScrollView();
            sv.Content = infoViewLabel;
            // Dotted path: the label follows both MolecolaSelezionata and its Funzione property,
            // updating when either raises change notification.
            infoViewLabel.SetBinding(Label.TextProperty, "MolecolaSelezionata.Funzione");
            moleculeInfoContainer.Children.Add(infoLabel);
            moleculeInfoContainer.Children.Add(sv);
            BodyLayout.Children.Add(moleculeInfoContainer);
            // Both branches start with the same heading text; only what follows it differs, a
            // bound list or a fixed message.
            if (!noResult)
            {
                var medicationInContextContainer = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Spacing = 5,
                };
                var medicationInContextLabel =
                    new TorvaDor.Controls.CustomLabel
                    {
                        Text = "E' presente nei seguenti farmaci",
                        FontFamily = "EncodeSans-Bold",
                        FontSize = 16,
                        TextColor = Color.White,
                    };
                // HasUnevenRows lets each row take the height of its CustomCell, which stacks four
                // labels; the transparent background lets the body colour show through.
                var medicationList =
                    new ListView
                    {
                        SeparatorColor = Color.FromRgba(255, 255, 255, 0.75),
                        BackgroundColor = Color.Transparent,
                        HasUnevenRows = true,

                    };


                // Rows come from the context's Medications collection; the template below builds
                // one CustomCell per item, and the item becomes that cell's BindingContext, which
                // CustomCell's bindings read.
                medicationList.SetBinding(ListView.ItemsSourceProperty, "Medications");
                // specifico il layout per la cella
                medicationList.ItemTemplate = new DataTemplate(typeof(CustomCell));
                medicationInContextContainer.Children.Add(medicationInContextLabel);
                medicationInContextContainer.Children.Add(medicationList);
                BodyLayout.Children.Add(medicationInContextContainer);
                // TwoWay: tapping a row writes the item into MedicationSelected, and setting
                // MedicationSelected from the context changes the highlighted row; the page
                // subscribes to no ListView events, so any reaction to a tap must come from that
                // property being set.
                medicationList.SetBinding(ListView.SelectedItemProperty, "MedicationSelected", BindingMode.TwoWay);
            }
            else
            {
                var medicationListContainer = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Spacing = 5,
                };
                var emptyResult =
new TorvaDor.Controls.CustomLabel
{
    Text = "E' presente nei seguenti farmaci",
    FontFamily = "EncodeSans-Bold",
    FontSize = 16,
    TextColor = Color.White,
};
                // Shown when noResult is true; it replaces the list entirely, so nothing binds to
                // Medications in this case.
                var searchResultMessage =
new TorvaDor.Controls.CustomLabel
{
    Text = "Non sono presenti farmaci che contengono questa molecola.",
    TextColor = Color.White,
    FontFamily = "EncodeSans-Regular",
    FontSize = 20,
    XAlign = TextAlignment.Center,
    YAlign = TextAlignment.Center,
};
                medicationListContainer.Children.Add(emptyResult);
                medicationListContainer.Children.Add(searchResultMessage);
                BodyLayout.Children.Add(medicationListContainer);
            }

            // Fills the body box completely, so BodyLayout takes the whole area below the header.
            displayBox.Children.Add(BodyLayout, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            #endregion

            // The two heights add to exactly 1 (0.1140625 + 0.8859375), so header and body split
            // the page without gap or overlap.
            mainLayout.Children.Add(HeaderBox, new Rectangle(0, 0, 1, 0.1140625), AbsoluteLayoutFlags.All);
            // A proportional y of 1 puts the body's bottom edge at the page bottom: its top lands
            // at (1 − 0.8859375) = 0.1140625, directly under the header.
            mainLayout.Children.Add(displayBox, new Rectangle(0, 1, 1, 0.8859375), AbsoluteLayoutFlags.All);
            Content = mainLayout;

        }


        /// <summary>
        /// Builds the same header and body frame as the molecule builder, but the body holds only
        /// the title, the search echo and either the list or a no-results message, with no
        /// description block and no heading above the list.
        /// </summary>
        private void BuildStandardMedicationsList(bool noResult, string chiaveRicerca)
        {

            var device = XLabs.Ioc.Resolver.Resolve<XLabs.Platform.Device.IDevice>();
            var screenHeight = device.Display.Height;
            var screenWidth = device.Display.Width;


            #region INIT LAYOUT


            var mainLayout = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            #endregion

            #region HEADER

            #region SFONDO

            var HeaderBox = new AbsoluteLayout
            {
                BackgroundColor = Color.FromHex("#f18905"),
            };
            #endregion

            #region ICONA CASA
            var bottonHome = new Image();

            bottonHome.Source = Device.OnPlatform(ImageSource.FromFile("Icons/GoBackToHome.png"),
             ImageSource.FromFile("GoBackToHome.png"), null);

            var buttoContainer = new AbsoluteLayout();
            var tapGestureHome = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tapGestureHome.SetBinding(TapGestureRecognizer.CommandProperty, "GoToHomeCommand");
            buttoContainer.GestureRecognizers.Add(tapGestureHome);
            #endregion

            #region TITOLO HOME
            var titolo = new Image();

            titolo.Source = Device.OnPlatform(ImageSource.FromFile("Images/NavigationBar-TextLogo.png"),
             ImageSource.FromFile("NavigationBar_TextLogo.png"), null);

            var titoloContainer = new AbsoluteLayout();
            var tapGestureNavBar = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            tapGestureNavBar.SetBinding(TapGestureRecognizer.CommandProperty, "GoDirectlyToHome");
            titoloContainer.GestureRecognizers.Add(tapGestureNavBar);
            #endregion

            HeaderBox.Children.Add(titolo, new Rectangle(0.5, 0.725, 0.5, 0.3), AbsoluteLayoutFlags.All);
            HeaderBox.Children.Add(titoloContainer, new Rectangle(0.5, 0.725, 0.45, 1), AbsoluteLayoutFlags.All);
            HeaderBox.Children.Add(bottonHome, new Rectangle(0.04, 0.725, 0.2, 0.3), AbsoluteLayoutFlags.All);
            HeaderBox.Children.Add(buttoContainer, new Rectangle(0, 0, 0.3, 1), AbsoluteLayoutFlags.All);
            #endregion

            #region BODY BOX

            var displayBox = new AbsoluteLayout
            {
                BackgroundColor = Color.FromHex("#f2a003"),
            };


            var BodyLayout = new StackLayout
            {
                Padding = new Thickness(10, 16, 10, 16),
                Spacing = 20,
                Orientation = StackOrientation.Vertical,
            };

            var BodyContainer = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 3,
            };

            var contextLabel =
                new TorvaDor.Controls.CustomLabel
                {
                    TextColor = Color.White, FontFamily = "EncodeSans-Thin", FontSize = 28, XAlign = TextAlignment.Center, Text = "Farmaci",
                };
            // The search key appears twice, and the embedded line break splits the subtitle over
            // two lines.
            var searchLabel =
                new TorvaDor.Controls.CustomLabel
                {
                    TextColor = Color.White, FontFamily = "EncodeSans-Regular", FontSize = 14, XAlign = TextAlignment.Center, Text = "Hai cercato: \"" + chiaveRicerca
                               + "\"\nQuesti sono i farmaci che contengono \"" + chiaveRicerca + "\"",
                };

            BodyContainer.Children.Add(contextLabel);
            BodyContainer.Children.Add(searchLabel);
            BodyLayout.Children.Add(BodyContainer);
            // When results exist, the ListView goes directly into BodyLayout with the same
            // bindings and template as in the molecule view.
            if (!noResult)
            {

                var medicationList =
                    new ListView
                    {
                        SeparatorColor = Color.FromRgba(255, 255, 255, 0.75),
                        BackgroundColor = Color.Transparent,
                        HasUnevenRows = true,

                    };


                medicationList.SetBinding(ListView.ItemsSourceProperty, "Medications");
                // specifico il layout per la cella
                medicationList.ItemTemplate = new DataTemplate(typeof(CustomCell));

                BodyLayout.Children.Add(medicationList);
                medicationList.SetBinding(ListView.SelectedItemProperty, "MedicationSelected", BindingMode.TwoWay);
            }
            else
            {
                // The message embeds a line break; it is the only child added in this branch,
                // whereas the molecule view keeps a heading above its empty message.
                var searchResultMessage =
    new TorvaDor.Controls.CustomLabel
    {
        Text = "La ricerca non ha prodotto risultati. \n Per favore torna alla home e prova un nuovo criterio di ricerca.",
        TextColor = Color.White,
        FontFamily = "EncodeSans-Regular",
        FontSize = 20,
        XAlign = TextAlignment.Center,
        YAlign = TextAlignment.Center,
    };
                BodyLayout.Children.Add(searchResultMessage);
            }
            displayBox.Children.Add(BodyLayout, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            #endregion

            mainLayout.Children.Add(HeaderBox, new Rectangle(0, 0, 1, 0.1140625), AbsoluteLayoutFlags.All);
            mainLayout.Children.Add(displayBox, new Rectangle(0, 1, 1, 0.8859375), AbsoluteLayoutFlags.All);
            Content = mainLayout;

        }


    }

    /// <summary>
    /// Row layout for both medication lists, built once per row by the DataTemplate; its labels
    /// bind by name to Nome, CosaE, CosaContiene and AnteprimaNotaUtente on the row's item, and a
    /// property the item lacks leaves that label empty.
    /// </summary>
    public class CustomCell : ViewCell
    {
        public CustomCell()
        {
            // siamo in una cella, quindi una sola stackLayOuta, e non c'è bisogno della absolutelayout
            var nameCell =
                new TorvaDor.Controls.CustomLabel
                {
                    TextColor = Color.White,
                    FontFamily = "EncodeSans-SemiBold",
                    FontSize = 17,
                    YAlign = TextAlignment.Center,

                };
            var cosaECell =
                new TorvaDor.Controls.CustomLabel
                {
                    TextColor = Color.White,
                    FontFamily = "EncodeSans-Light",
                    FontSize = 15,
                    YAlign = TextAlignment.Center,

                };
            var cosaContieneCell =
                new TorvaDor.Controls.CustomLabel
                {
                    TextColor = Color.White,
                    FontFamily = "EncodeSans-Thin",
                    FontSize = 15,
                    YAlign = TextAlignment.Center,



                };

            // The only label not drawn in white, which sets the note preview apart from the
            // medication details.
            var anteprimaNotaUtenteCell =
                new TorvaDor.Controls.CustomLabel
                {
                    TextColor = Color.FromHex("#855842"),
                    FontFamily = "EncodeSans-Regular",
                    FontSize = 15,
                    YAlign = TextAlignment.Center,

                };

            // These paths have no explicit source, so they resolve against the cell's
            // BindingContext, which the ListView sets to the row's item.
            nameCell.SetBinding(Label.TextProperty, "Nome");
            cosaECell.SetBinding(Label.TextProperty, "CosaE");
            cosaContieneCell.SetBinding(Label.TextProperty, "CosaContiene");


            anteprimaNotaUtenteCell.SetBinding(Label.TextProperty, "AnteprimaNotaUtente");

            // Padding of 6 above and below with spacing 1 keeps the four lines close together;
            // with uneven rows enabled, the row height follows this stack.
            var cell =
                new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Spacing = 1,
                    Padding = new Thickness(0, 6),
                }
                   ;
            cell.Children.Add(nameCell);
            cell.Children.Add(cosaECell);
            cell.Children.Add(cosaContieneCell);
            cell.Children.Add(anteprimaNotaUtenteCell);

            // Assigning View makes the stack the cell's content; without it the row would render
            // nothing.
            View = cell;
        }
    }



}
