/*
 * Converts a Paese between its view-model, model and storable forms, copying fields one by one
 * into a new object on each call with no shared state. The storable form keeps isActive as an
 * integer flag, while the other two forms use a boolean.
 */
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.ViewModel;

namespace TorvaDor.Transformer
{
   public class PaeseTransformer
    {
       public PaeseTransformer()
       {
          
       }
       /// <summary>
       /// Unlike the other methods, this one does not copy the id, so the returned Paese keeps
       /// whatever id its own initialization gives it.
       /// </summary>
       public Paese TransformFromViewModel(VmPaese vmPaese)
       {
           Paese _paese = new Paese();
           _paese.nome = vmPaese.Nome;
           _paese.prefix = vmPaese.Prefix;
           _paese.isActive = vmPaese.IsActive;
           return _paese;
       }
       public StorablePaese TransformToStorable(Paese paese)
       {
           StorablePaese _sPaese = new StorablePaese();
           _sPaese.id = paese.id;
           _sPaese.nome = paese.nome;
           _sPaese.prefix = paese.prefix;
           // True is stored as 1; anything other than true is stored as 0.
           if (paese.isActive == true)
           {
               _sPaese.isActive = 1;
           }
           else
           {
               _sPaese.isActive = 0;
           }
           return _sPaese;
       }
       public Paese TransformFromStorable(StorablePaese sPaese)
       {
           Paese _paese = new Paese();
           _paese.id = sPaese.id;
           _paese.nome = sPaese.nome;
           _paese.prefix = sPaese.prefix;
           // Only 0 reads back as false, and any other value, such as 2, reads as true, so a true
           // value survives the round trip 1 to true.
           if (sPaese.isActive == 0)
           {
               _paese.isActive = false;
           }
           else
           {
               _paese.isActive = true;
           }
           return _paese;
       }
       public VmPaese TransformToViewModel(Paese paese)
       {
           VmPaese _vmPaese = new VmPaese();
           _vmPaese.Id = paese.id;
           _vmPaese.Nome = paese.nome;
           _vmPaese.Prefix = paese.prefix;
           _vmPaese.IsActive = paese.isActive;
           return _vmPaese;
       }
    }
}
