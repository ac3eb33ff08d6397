/*
 * Binds one model path to a CAD system and forwards parameter listing, model updates and the last
 * error message to that system.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DASY.Parameters;

namespace DASY.Blocks.CAD
{
    /// <summary>
    /// Класс, представляющий добавляемую в проект трёхмерную CAD-модель или 
    /// сборку трёхмерных CAD-моделей.
    /// </summary>
    public class CadModel
    {
        #region Members

        private readonly CadSystem cadSystem;
        private readonly string path;

        #endregion

        #region Properties

        public string LastError { get { return cadSystem.LastError; } }

        #endregion

        #region Constructors
        
        public CadModel(string path, CadSystem cadSystem)
        {
            this.path = path;
            this.cadSystem = cadSystem;
        }

        #endregion

        public ReadOnlyCollection<CadParameter> GetParametersList()
        {
            return cadSystem.GetParametersList(path);
        }

        public bool Update(Dictionary<Parameter, double> writeParameters,
                           Dictionary<Parameter, double> readParameters,
                           CadMassProperties massProperties,
                           bool ignoreUpdateErrors)
        {
            // With no CAD system the update counts as successful without touching the result map
            // or mass properties, which is why a CadBlock without a system computes all zeros.
            return cadSystem == null ||
                   cadSystem.UpdateModel(path, writeParameters, readParameters, massProperties, ignoreUpdateErrors);
        }

    }
}
