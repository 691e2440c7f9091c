/*
 * Converts a GruppiSanguigni record between its model, storable and view-model forms by copying
 * the id and gruppo values field by field. Each method builds and returns a new object, and the
 * class keeps no state, so calls can come in any order.
 */
using TorvaDor.Model;
using TorvaDor.Storable;
using TorvaDor.ViewModel;

namespace TorvaDor.Transformer
{
   public class GruppiSanguigniTransformer
    {
       public GruppiSanguigniTransformer()
       {
          
       }
       /// <summary>
       /// Both id and gruppo are carried in every direction, so a record sent to storable form and
       /// back keeps its identity. A null argument throws on the first member access.
       /// </summary>
       public StorableGruppiSanguigni TransformToStorable(GruppiSanguigni gruppiSanguigni)
       {
           StorableGruppiSanguigni _sGruppiSanguigni = new StorableGruppiSanguigni();
           _sGruppiSanguigni.id = gruppiSanguigni.id;
           _sGruppiSanguigni.gruppo = gruppiSanguigni.gruppo;

           return _sGruppiSanguigni;
       }
       
       public GruppiSanguigni TransformFromStorable(StorableGruppiSanguigni sGruppiSanguigni)
       {
           GruppiSanguigni _gruppiSanguigni = new GruppiSanguigni();
           _gruppiSanguigni.id = sGruppiSanguigni.id;
           _gruppiSanguigni.gruppo = sGruppiSanguigni.gruppo;

           return _gruppiSanguigni;
       }

       public VmGruppoSanguigno TransformToViewModel(GruppiSanguigni gruppiSanguigni)
       {
           VmGruppoSanguigno _vmGruppoSanguigno = new VmGruppoSanguigno();
           _vmGruppoSanguigno.Id = gruppiSanguigni.id;
           _vmGruppoSanguigno.Gruppo = gruppiSanguigni.gruppo;
           return _vmGruppoSanguigno;
       }
       public GruppiSanguigni TransformFromViewModel(VmGruppoSanguigno vmGruppoSanguigno)
       {
           GruppiSanguigni _gruppiSanguigni = new GruppiSanguigni();
           _gruppiSanguigni.id = vmGruppoSanguigno.Id;
           _gruppiSanguigni.gruppo = vmGruppoSanguigno.Gruppo;
           return _gruppiSanguigni;
       }
    }
}
