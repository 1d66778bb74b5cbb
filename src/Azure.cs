/*
 * Stores and fetches one file per Azure blob container, named by the bucket argument, under the
 * fixed blob name "data". Each method builds its account and client from the connection string
 * before acting, so the calls need no particular order. Each call overwrites the static client
 * fields. Upload creates the container if needed and turns public access off before writing.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;

namespace MapRace
{
    public class Azure
    {
        private const string AccountName = "<account-name>";
        private const string AccountKey = "<account-key>";
        /// <summary>
        /// Read from the MAPRACE_STORAGE_CONNECTION_STRING environment variable when it is set,
        /// otherwise taken from the built-in string. It is evaluated once, when the class is first
        /// used.
        /// </summary>
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("MAPRACE_STORAGE_CONNECTION_STRING") ?? "DefaultEndpointsProtocol=https;AccountName=<account-name>;AccountKey=<account-key>;EndpointSuffix=core.windows.net";
        private static CloudStorageAccount storageAccount;
        private static CloudBlobClient blobClient;
        private static CloudBlobContainer container;

        public Azure()
        {
            
        }

        public static async Task UploadFile(string bucket, string filepath)
        {
            // Every call re-parses the account and rebuilds the client. The container is a local,
            // because it is used across awaits while another call may run.
            storageAccount = CloudStorageAccount.Parse(ConnectionString);
            blobClient = storageAccount.CreateCloudBlobClient();
            CloudBlobContainer container = blobClient.GetContainerReference(bucket);
            // Creating the container first lets an upload to a new bucket succeed rather than fail
            // on a missing container.
            await container.CreateIfNotExistsAsync();

            BlobContainerPermissions containerPermissions = new BlobContainerPermissions ();
            containerPermissions.PublicAccess = BlobContainerPublicAccessType.Off;
            // Permissions are set on every upload, so a container that had public access has it
            // switched off again.
            await container.SetPermissionsAsync(containerPermissions);

            CloudBlockBlob blockBlob = container.GetBlockBlobReference("data");
            await blockBlob.UploadFromFileAsync(filepath);
        }

        public static async Task DownloadFile(string bucket, string filepath)
        {
            storageAccount = CloudStorageAccount.Parse(ConnectionString);
            blobClient = storageAccount.CreateCloudBlobClient();
            container = blobClient.GetContainerReference(bucket);

            CloudBlockBlob blockBlob = container.GetBlockBlobReference("data");            
            // FileMode.CreateNew makes the download fail when a file already exists at filepath,
            // so any earlier copy must be removed first.
            await blockBlob.DownloadToFileAsync(filepath, FileMode.CreateNew);
        }

        public static async Task DeleteContainer(string bucket)
        {
            storageAccount = CloudStorageAccount.Parse(ConnectionString);
            blobClient = storageAccount.CreateCloudBlobClient();
            container = blobClient.GetContainerReference(bucket);
            // Deleting a container that does not exist is not an error here. The whole container
            // goes, including its "data" blob.
            await container.DeleteIfExistsAsync();
        }
        public static async Task<bool> DoesContainerExist(string bucket)
        {
            storageAccount = CloudStorageAccount.Parse(ConnectionString);
            blobClient = storageAccount.CreateCloudBlobClient();

            container = blobClient.GetContainerReference(bucket);
            // This checks only the container, not whether its "data" blob has been uploaded.
            return await container.ExistsAsync();
        }
    }
}
