/*
 * Exception type that adds no message or data to the base Exception.
 */
using System;

namespace Suica.ViewModel.Entities
{
    public class GooglePayException : Exception
    {
        public GooglePayException() : base()
        {

        }
    }
}
