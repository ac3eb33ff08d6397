/*
 * Wraps a CAD model file as a computation block: it holds the model path, the chosen CAD system,
 * the mass properties to extract and an error-tolerance flag, and saves or restores them as XML.
 * On Compute it puts one zero result in for each right-hand parameter, then hands the input
 * values, that result map and the mass property settings to a CadModel built over the path and
 * system. A failed update comes back as an error string. FromXml resolves the CAD system by name
 * among the instances already registered with CadSystem, so those must exist before a project is
 * loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DASY.Parameters;
using S = System.Xml.Linq;
using System.Collections.ObjectModel;

namespace DASY.Blocks.CAD
{
    public class CadBlock : CustomBlock
    {
        #region Members

        private string cadSystemType;
        /// <summary>
        /// Default mode for a new block; FromXml only ever assigns UseCache or DoNotUseCache, never
        /// this value.
        /// </summary>
        private CacheModes useCache = CacheModes.OnlyLastComputation;

        #endregion

        private static string DefaultName { get { return "CAD Model"; } }

        public override IList<BaseFile> CheckFullPaths()
        {
            // Only the model file is checked, and the check is delegated to the chosen CAD system;
            // null means every path passed. A block with no CAD system has no model path to check.
            if (CadSystem != null && !CadSystem.CheckFullPath(this.ModelFile.FullPath))
                return new BaseFile[] { ModelFile };
            return null;
        }

        public override string BlockTypeName { get { return "CAD Model"; } }
        public CadSystem CadSystem { get; set; }
        public bool IgnoreUpdateErrors { get; set; }
        public CadMassProperties MassProperties { get; set; }
        public BaseFile ModelFile { get; set; }

        public override ReadOnlyCollection<Option> Options
        {
            get { return CadSystem.Options; }
        }

        public override CacheModes UseCache
        {
            get { return useCache; }
            set { useCache = value; }
        }

        public CadBlock() : base(DefaultName, string.Empty)
        {
            MassProperties = new CadMassProperties();
            ModelFile = new BaseFile() { FullPath = string.Empty };
        }

        public override object Clone()
        {
            // Model file and mass properties are cloned so that editing a copy's path or enabled
            // properties leaves the source block unchanged; the CAD system reference is not
            // duplicated here.
            CadBlock blockClone = (CadBlock) base.Clone();
            blockClone.ModelFile = (BaseFile) this.ModelFile.Clone();
            blockClone.MassProperties = (CadMassProperties) this.MassProperties.Clone();
            return blockClone;
        }

        public override string Compute(
            Dictionary<Parameter, double> variables, 
            out Dictionary<Parameter, double> results)
        {
            // Every right parameter starts at 0.0, so with no CAD system set (CadModel.Update then
            // returns true at once) the block succeeds with all results zero.
            results = RightParameters.ToDictionary(
                p => p,
                p => 0.0);

            // Null is returned on success; any non-null string is the error message.
            string errorStr = null;
            var cadModel = new CadModel(ModelFile.FullPath, CadSystem);
            if (!cadModel.Update(variables, results, MassProperties, IgnoreUpdateErrors))
            {
                errorStr = CadSystem.LastError;
                // CadSystem.LastError never returns null, so only an empty message gets the
                // fallback text naming the model path.
                if (string.IsNullOrEmpty(errorStr))
                    errorStr = "Unknown error during model udpate:\n" + ModelFile.FullPath;
            }
            return errorStr;
        }

        public override bool FromXml(S.XElement blockElement, IList<Parameter> parameters)
        {
            if (!base.FromXml(blockElement, parameters))
                return false;

            ModelFile.FullPath = Xml.GetString(blockElement.Element("modelPath"), string.Empty); 
            // A missing or empty cadSystem element leaves CadSystem as it was instead of failing;
            // a present name must equal a registered system's Name exactly, case included.
            cadSystemType = blockElement.Element("cadSystem").GetString(null);
            if (!String.IsNullOrEmpty(cadSystemType))
            {
                CadSystem = CadSystem.CadSystems.FirstOrDefault(cad => cad.Name.Equals(cadSystemType));
                if (CadSystem == null)
                {
                    Global.Error("CAD block from XML", 
                                 "Required CAD system was not found. Maybe plugin is missing?",
                                 true, true);
                    return false;
                }
            }

            bool? ignoreUpdateErrors = blockElement.Element("ignoreUpdateErrors").GetBool(false);
            // A null result from GetBool is treated as false.
            IgnoreUpdateErrors = (ignoreUpdateErrors != null) && ignoreUpdateErrors.Value;

            // The settings are read into the existing MassProperties, and the element is optional,
            // so properties not stored keep their current values.
            var xmlMassProperties = blockElement.Element("cadMassProperties");
            if (xmlMassProperties != null)
                if (!MassProperties.FromXml(xmlMassProperties))
                {
                    return false;
                }

            bool useCacheValue = blockElement.Element("useCache").GetBool(false);
            // Only true maps to UseCache; false becomes DoNotUseCache, so OnlyLastComputation is
            // never restored from XML.
            useCache = useCacheValue ? CacheModes.UseCache : CacheModes.DoNotUseCache;
            return true;
        }

        public override S.XElement ToXml()
        {
            var xBlock = base.ToXml();
            
            xBlock.Add(new S.XElement("modelPath", ModelFile.FullPath));
            // The cadSystem element is left out when no system is chosen, which FromXml reads back
            // as no system.
            if (CadSystem != null)
                xBlock.Add(new S.XElement("cadSystem", CadSystem.Name));
            xBlock.Add(new S.XElement("ignoreUpdateErrors", IgnoreUpdateErrors));
            xBlock.Add(MassProperties.ToXml());
            // Any mode other than UseCache, including the default OnlyLastComputation, is written
            // as false.
            xBlock.Add(new S.XElement("useCache", useCache == CacheModes.UseCache));
            return xBlock;
        }
    }
}
