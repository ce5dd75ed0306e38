/*
 * Carries the directory-sync exchange with the cloud connector: it checks and stores the
 * connector's credentials, receives a server payload into a local file in chunks, and builds the
 * messages that upload local payloads. A download starts with DownloadFile, which opens the target
 * file and passes the first chunk to DownloadFileHandler. Later chunks go straight to
 * DownloadFileHandler until the info's More flag is false; the file is then closed, gunzipped if
 * needed and checked against its digest. An upload calls UploadFile once per payload, and each
 * call queues one query-response message on ConnectorWS. Per-transfer state lives in the info
 * objects passed in, and credentials live in DSConfig.
 */
using System;
using System.IO;
using System.IO.Compression;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
	public sealed class DSSyncWS
	{
		/// <summary>
		/// Service codes meant for MakeDirSyncReturnInfo; both share the returnCode URI prefix held
		/// in ServiceBaseReturnCode.
		/// </summary>
		public const string CookieStateMismatch = "http://identity.example/ConnectorService/DirSyncServiceTypes/returnCode/cookieStateMismatch";
		public const string DeleteThresholdReached = "http://identity.example/ConnectorService/DirSyncServiceTypes/returnCode/deleteThresholdReached";
		private const string ServiceBaseReturnCode = "http://identity.example/ConnectorService/DirSyncServiceTypes/returnCode/";
		/// <summary>
		/// Created when the type is first used; with the constructor private, this is the only
		/// instance the class makes.
		/// </summary>
		private static DSSyncWS dirSyncWS = new DSSyncWS();

		public static DSSyncWS Instance
		{
			get
			{
				return DSSyncWS.dirSyncWS;
			}
		}

		private DSSyncWS()
		{
		}

		/// <summary>
		/// The generic code is always offlineAction, so callers learn the specific reason only
		/// through serviceCode, for example CookieStateMismatch.
		/// </summary>
		public static ReturnInformationWithLocalizableLogsType MakeDirSyncReturnInfo(string code)
		{
			ReturnInformationWithLocalizableLogsType returnInformationWithLocalizableLogsType = new ReturnInformationWithLocalizableLogsType();
			{
				returnInformationWithLocalizableLogsType.code = ReturnCode.offlineAction;
				returnInformationWithLocalizableLogsType.serviceCode = code;
			}
			return returnInformationWithLocalizableLogsType;
		}

		/// <summary>
		/// Takes object so it can serve as a callback. It closes the download stream if one is open
		/// and then clears FStream, so a second call leaves the stream alone.
		/// </summary>
		public static void CleanUpDownload(object o)
		{
			DirSyncDownloadInfo dirSyncDownloadInfo = (DirSyncDownloadInfo)o;
			if (dirSyncDownloadInfo.FStream != null)
			{
				dirSyncDownloadInfo.FStream.Close();
				dirSyncDownloadInfo.FStream.Dispose();
			}
			dirSyncDownloadInfo.FStream = null;
		}

		/// <summary>
		/// Also takes object for callback use; it logs and then disposes the whole upload info.
		/// </summary>
		public static void CleanUpUpload(object o)
		{
			Logger.Instance.Debug("Complete payload upload.");
			DirSyncUploadInfo dirSyncUploadInfo = (DirSyncUploadInfo)o;
			dirSyncUploadInfo.Dispose();
		}

		/// <summary>
		/// FileMode.Create truncates any existing file of the same name. First is set so the
		/// opening chunk is marked before it is written through DownloadFileHandler, and the result
		/// says whether more chunks are expected.
		/// </summary>
		public static bool DownloadFile(DirSyncDownloadInfo downloadInfo, byte[] data)
		{
			downloadInfo.FStream = new FileStream(downloadInfo.FileName, FileMode.Create);
			downloadInfo.BWriter = new BinaryWriter(downloadInfo.FStream);
			downloadInfo.First = true;
			return DSSyncWS.DownloadFileHandler(downloadInfo, data);
		}

		/// <summary>
		/// Appends one chunk and returns the More flag, so the caller keeps feeding chunks while it
		/// is true.
		/// </summary>
		public static bool DownloadFileHandler(DirSyncDownloadInfo downloadInfo, byte[] data)
		{
			downloadInfo.BWriter.Write(data);
			downloadInfo.FilePos += data.Length;
			// While more chunks are pending, the connector is told that more messages follow, and
			// a clientIdle result is queued under this task handle.
			if (downloadInfo.More)
			{
				ConnectorWS.Instance.MoreMessages();
				ConnectorWS.Instance.AddToConnectorMessages(ConnectorWS.Instance.MakeConnectorMessageType(new ResultCodeMessage(), downloadInfo.TaskHandle, ConnectorUtil.MakeResultReturn(ReturnCode.clientIdle)));
			}
			else
			{
				// The last chunk has arrived, so the download info is closed before the file is
				// reopened below for decompression and the digest check.
				downloadInfo.Close();
				if (downloadInfo.CompressionAlgorithm == CompressionType.gzip)
				{
					// Gzip payloads are inflated into name.tmp in 4096-byte reads after any stale
					// temp file is removed. The compressed file is then deleted and the temp file
					// renamed over it, so the digest below is computed on the decompressed bytes.
					string tempFile = downloadInfo.FileName + ".tmp";
					using (FileStream fileStream = File.OpenRead(downloadInfo.FileName))
					{
						DSUtil.RemoveFile(tempFile);
						using (FileStream decompressedStream = new FileStream(tempFile, FileMode.Create))
						{
							GZipStream gZipStream = new GZipStream(fileStream, CompressionMode.Decompress);
							byte[] buffer = new byte[4096];
							int count;
							while ((count = gZipStream.Read(buffer, 0, 4096)) > 0)
							{
								decompressedStream.Write(buffer, 0, count);
							}
						}
					}
					DSUtil.RemoveFile(downloadInfo.FileName);
					DSUtil.RenameFile(tempFile, downloadInfo.FileName);
				}
				// The digest uses the algorithm and key carried in the download info. A mismatch
				// throws CloudConnectorException and leaves the file on disk.
				using (FileStream downloadedStream = File.OpenRead(downloadInfo.FileName))
				{
					byte[] computedDigest = DirSyncDigest.Compute(downloadedStream, downloadInfo.DigestAlgorithm, downloadInfo.DigestKey);
					if (!ConnectorUtil.IsEqual(computedDigest, downloadInfo.Digest))
					{
						throw new CloudConnectorException("Bad checksum");
					}
				}
			}
			downloadInfo.First = false;
			return downloadInfo.More;
		}

		/// <summary>
		/// A null Credentials object, or an empty name or secret, counts as having no credentials.
		/// </summary>
		public static bool HasCredentials()
		{
			return DSConfig.Credentials != null && !string.IsNullOrEmpty(DSConfig.Credentials.Name) && !string.IsNullOrEmpty(DSConfig.Credentials.Secret);
		}

		/// <summary>
		/// Checks locally first and contacts the service only when credentials exist. It returns
		/// true only if the dirSync configuration lists a connector whose guid equals
		/// ConnectorUtil.ConnectorGUID; a null connector array gives false.
		/// </summary>
		public static bool IsRegistered()
		{
			bool result = DSSyncWS.HasCredentials();
			if (result)
			{
				result = false;
				ConfigurationResponseType configuration = ConnectorWS.Instance.GetConfiguration(ServiceType.dirSync);
				ConfigurationType dirSyncConfiguration = configuration.configuration;
				ConnectorConfigurationType[] connector = dirSyncConfiguration.connector;
				if (connector != null)
				{
					for (int i = 0; i < connector.Length; i++)
					{
						ConnectorConfigurationType connectorConfigurationType = connector[i];
						if (ConnectorUtil.IsEqual(connectorConfigurationType.guid, ConnectorUtil.ConnectorGUID))
						{
							result = true;
							break;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Registers with the service and stores the returned user and shared secret through
		/// DSConfig, then sends the ConfigChanged control code to the Windows service.
		/// </summary>
		public static void RegisterService()
		{
			RegisterConnectorResponseType registerConnectorResponseType = ConnectorWS.Instance.RegisterService(ServiceType.dirSync);
			string user = registerConnectorResponseType.user;
			byte[] sharedSecret = registerConnectorResponseType.sharedSecret;
			DSConfig.SaveCreds(user, sharedSecret);
			DirSyncWindowsServiceCommand dirSyncWindowsServiceCommand = new DirSyncWindowsServiceCommand();
			dirSyncWindowsServiceCommand.ConfigChanged();
		}

		/// <summary>
		/// Requests a new secret using the current credentials. Only a non-null reply replaces and
		/// saves them; otherwise the old credentials stay and false is returned.
		/// </summary>
		public static bool UpdateConnectorSecret()
		{
			CredentialConfig credentialConfig = ConnectorWS.Instance.UpdateConnectorSecret(ServiceType.dirSync, DSConfig.Credentials);
			if (credentialConfig != null)
			{
				DSConfig.Credentials = credentialConfig;
				DSConfig.Save();
			}
			return credentialConfig != null;
		}

		/// <summary>
		/// Queues one message for this payload and returns whether the upload info has another,
		/// which drives the caller's loop.
		/// </summary>
		public static bool UploadFile(DirSyncUploadInfo uploadInfo, DirSyncPayloadInfo payloadInfo)
		{
			ConnectorWS.Instance.AddToConnectorMessages(DSSyncWS.MakeQueryResponseMessage(uploadInfo, payloadInfo));
			return uploadInfo.HasNextPayloadInfo();
		}

		/// <summary>
		/// The version, sizes and change count are cast to uint. NumberObjects must have a value,
		/// or .Value throws InvalidOperationException.
		/// </summary>
		private static ConnectorMessageType MakeQueryResponseMessage(DirSyncUploadInfo uploadInfo, DirSyncPayloadInfo payloadInfo)
		{
			int version = uploadInfo.Version;
			PayloadType payloadType = payloadInfo.PayloadType;
			string onPremDC = uploadInfo.OnPremDC;
			long? numberObjects = uploadInfo.NumberObjects;
			QueryResponseMessage queryResponseMessage = new QueryResponseMessage();
			{
				queryResponseMessage.version = (uint)version;
				queryResponseMessage.packageNo = payloadInfo.PackageNo;
				queryResponseMessage.payload = payloadInfo.Datas;
				queryResponseMessage.totalPayloadSize = (uint)payloadInfo.CompressedSize;
				queryResponseMessage.lastHost = onPremDC;
				queryResponseMessage.changeCount = (uint)numberObjects.Value;
				PayloadMessageDigest payloadMessageDigest = new PayloadMessageDigest();
				{
					payloadMessageDigest.digestValue = payloadInfo.Digest;
					payloadMessageDigest.digestAlgorithm = payloadInfo.DigestAlgorithm;
					payloadMessageDigest.key = payloadInfo.DigestKey;
				}
				queryResponseMessage.digest = payloadMessageDigest;
				PayloadMessageCompression payloadMessageCompression = new PayloadMessageCompression();
				{
					payloadMessageCompression.algorithm = payloadInfo.CompressionAlgorithm;
					payloadMessageCompression.algorithmSpecified = true;
					payloadMessageCompression.uncompressedSize = (uint)payloadInfo.SourceSize;
				}
				queryResponseMessage.compression = payloadMessageCompression;
				queryResponseMessage.payloadType = payloadType;
				queryResponseMessage.referredMainPackageNo = payloadInfo.ReferredMainPackageNo;
				queryResponseMessage.doneForType = payloadInfo.Done4Type;
				queryResponseMessage.doneForOneMainPackage = payloadInfo.Done4OneMainTypePackage;
				// The referred main package number is logged as N/A for main payloads, and the
				// last field is true on the final payload.
				Logger.Instance.Debug("Version {0}, Package Type: {1}, Referred Main Package No. {2}, Package No. # {3} with size {4}/{5} including {6} entries, last package={7}", new object[]
				{
					uploadInfo.Version,
					payloadInfo.PayloadType,
					(payloadInfo.PayloadType == PayloadType.main) ? "N/A" : string.Concat((object)payloadInfo.ReferredMainPackageNo),
					payloadInfo.PackageNo,
					payloadInfo.CompressedSize,
					payloadInfo.SourceSize,
					payloadInfo.EntryCount,
					!uploadInfo.HasNextPayloadInfo()
				});
				// The end cookie is attached when the main payload type finishes, and again on the
				// final payload of the whole upload.
				if (payloadInfo.PayloadType == PayloadType.main && payloadInfo.Done4Type)
				{
					queryResponseMessage.cookie = uploadInfo.EndCookie;
					Logger.Instance.Info(MessageId.CloudConnector, "Main payloads are uploaded completely via {0} packages", new object[]
					{
						payloadInfo.PackageNo
					});
				}
				if (!uploadInfo.HasNextPayloadInfo())
				{
					queryResponseMessage.cookie = uploadInfo.EndCookie;
				}
			}
			DirSyncConnectorMessageType dirSyncConnectorMessageType = new DirSyncConnectorMessageType();
			dirSyncConnectorMessageType.Item = queryResponseMessage;
			ReturnInformationWithLocalizableLogsType returnInformationWithLocalizableLogsType = new ReturnInformationWithLocalizableLogsType();
			// A failed upload always reports serverResouceIssue. Otherwise, with three payloads,
			// the first two carry clientReceivedPartialResponseMessage and the third carries
			// success.
			if (uploadInfo.IsFailed())
			{
				returnInformationWithLocalizableLogsType.code = ReturnCode.serverResouceIssue;
			}
			else
			{
				returnInformationWithLocalizableLogsType.code = (uploadInfo.HasNextPayloadInfo() ? ReturnCode.clientReceivedPartialResponseMessage : ReturnCode.success);
			}
			return ConnectorWS.Instance.MakeConnectorMessageType(dirSyncConnectorMessageType, uploadInfo.TaskHandle, returnInformationWithLocalizableLogsType);
		}
	}
}
