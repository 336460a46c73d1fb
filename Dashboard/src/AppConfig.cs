using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Windows.Forms;

namespace Dashboard
{
    /// <summary>
    /// The aircraft offered for rent or purchase.
    /// </summary>
    public static class AppConfig
    {
        public static List<ContractOffer> Offers { get; set; } = new List<ContractOffer>();

        /// <summary>
        /// Loads the offers table (a JSON array of ContractOffer) from the path. When it cannot be
        /// read, the error is shown over the owner and the offers stay as they were.
        /// </summary>
        public static void LoadOffers(string path, Form owner)
        {
            try
            {
                Offers = JsonSerializer.Deserialize<List<ContractOffer>>(File.ReadAllText(path));
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, ex.Message, owner?.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
