namespace DASY.Blocks.CAD
{
    /// <summary>
    ///  Этот класс используется для обмена данными о параметрах CAD-моделей с CAD-системой.
    ///  Описание читаемых/записываемых параметров CAD-система передаёт в виде 
    ///  коллекции экземпляров данного класса.
    /// </summary>
    public class CadParameter
    {
        /// <summary>
        /// Параметр содержит описание параметра
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Параметр содержит признак доступности параметра только для чтения. 
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Имя параметра 
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Единицы измерения параметра
        /// </summary>
        public string Units { get; set; }

        /// <summary>
        /// Значение параметра
        /// </summary>
        public double Value { get; set; }
    }
}
