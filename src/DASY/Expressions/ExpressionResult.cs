/*
 * Holds either a value or an error, and Error is true exactly when ErrorMessage is non-null.
 */
namespace DASY.Expressions
{
   internal struct ExpressionResult
   {
      public bool Error
      {
         get
         {
            return ErrorMessage != null;
         }
      }

      public string ErrorMessage
      {
         get;
         set;
      }

      public double Value
      {
         get;
         set;
      }
   }
}
