using System;
using System.Collections.Generic;
using System.Linq;
using DASY.Parameters;
using S = System.Xml.Linq;

namespace DASY.Blocks
{
    /// <summary>
    /// Класс, представляющий компонентный блок
    /// </summary>
    public class ComponentBlock : Block
    {
        #region Members

        /// <summary>
        /// Serves both as the type name and as the prefix for new block names.
        /// </summary>
        private const string DefaultName = "Component";
        private static int componentsNum;
        private List<Method> methods = new List<Method>();

        #endregion

        #region Properties

        public override string BlockTypeName { get { return DefaultName; } }

        /// <summary>
        /// Компонентная модель 
        /// </summary>
        internal Method CurrentMethod { get; set; }

        /// <summary>
        /// Биндинги между параметрами компонентного блока и параметрами внутренней модели
        /// 1-й параметр -- параметр компонентного блока
        /// 2-й параметр -- параметр из списка параметров компонентной модели
        /// </summary>
        internal List<Tuple<Parameter, Parameter>> ParameterBindings { get; private set; }

        #endregion


        #region Constructors

        public ComponentBlock()
            : base(string.Format("{0} {1}", DefaultName, componentsNum++), string.Empty)
        {
            ParameterBindings = new List<Tuple<Parameter, Parameter>>();
        }

        #endregion

        #region ICloneable implementation

        public override object Clone()
        {
            ComponentBlock result = (ComponentBlock)base.Clone();
         
            // Methods are cloned deeply, so CurrentMethod has to be remapped to the clone at the
            // same index.
            result.methods = methods.Select(m => (Method)m.Clone()).ToList();
            int index = methods.IndexOf(CurrentMethod);
            // A current method that is not in the list comes out as null in the clone.
            result.CurrentMethod = index != -1 ? result.methods[index] : null;
            return result;
        }

        #endregion
    }
}
