-- Written by scripts/schema.py from the model classes; edit the models, not this file.
create function getdate() returns datetime return now();
create function iif(c int, a decimal(18,4), b decimal(18,4)) returns decimal(18,4) return if(c, a, b);

create table [AccountLog] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [parentId] char(36) null,
  [parentName] text null,
  [fromUser] text null,
  [fromName] text null,
  [giveby] int not null default 0,
  [type] int not null default 0,
  [amount] decimal(18,2) not null default 0,
  [brokerage] decimal(18,2) not null default 0,
  [onAmount] decimal(18,2) not null default 0,
  [offAmount] decimal(18,2) not null default 0,
  [totalBalance] decimal(18,2) not null default 0,
  [userType] int not null default 0,
  [orderNo] text null,
  [remark] text null,
  [createTime] datetime null
);

create table [ActivityCollaborateSetting] (
  [id] char(36) not null primary key,
  [name] text null,
  [createTime] datetime null
);

create table [ActivityDiscuntSetting] (
  [id] char(36) not null primary key,
  [ActivityGiftPackageSettingId] char(36) null,
  [cartype] char(36) null,
  [discount] decimal(18,2) not null default 0,
  [maxDiscountAmount] decimal(18,2) not null default 0,
  [startTime] datetime null,
  [endTime] datetime null,
  [updateTime] datetime null
);

create table [ActivityExchangeAmountSetting] (
  [id] char(36) not null primary key,
  [activityExchangeSettingId] char(36) null,
  [amount] decimal(18,2) not null default 0,
  [isMarkWx] tinyint(1) not null default 0,
  [createTime] datetime null
);

create table [ActivityExchangeDiscuntSetting] (
  [id] char(36) not null primary key,
  [activityExchangeSettingId] char(36) null,
  [cartype] char(36) null,
  [discount] decimal(18,2) not null default 0,
  [maxDiscountAmount] decimal(18,2) not null default 0,
  [startTime] datetime null,
  [endTime] datetime null,
  [intervalDays] int not null default 0,
  [updateTime] datetime null
);

create table [ActivityExchangeManJianSetting] (
  [id] char(36) not null primary key,
  [activityExchangeSettingId] char(36) null,
  [totalAmount] decimal(18,2) not null default 0,
  [discountAmount] decimal(18,2) not null default 0,
  [intervalDays] int not null default 0,
  [updateTime] datetime null
);

create table [ActivityExchangeMaterialSetting] (
  [id] char(36) not null primary key,
  [activityExchangeSettingId] char(36) null,
  [name] text null,
  [count] int not null default 0,
  [intervalDays] int not null default 0,
  [maxCount] int not null default 0,
  [createTime] datetime null
);

create table [ActivityExchangeRecordLog] (
  [id] char(36) not null primary key,
  [activityExchangeSettingId] char(36) null,
  [userId] char(36) null,
  [code] text null,
  [createTime] datetime null
);

create table [ActivityExchangeSetting] (
  [id] char(36) not null primary key,
  [code] text null,
  [link] text null,
  [intervalDays] int not null default 0,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [ActivityGiftPackageRecordLog] (
  [id] char(36) not null primary key,
  [activityGiftPackageSettingId] char(36) null,
  [userId] char(36) null,
  [createTime] datetime null
);

create table [ActivityGiftPackageSetting] (
  [id] char(36) not null primary key,
  [name] text null,
  [code] text null,
  [activityCorrelationSettingId] char(36) null,
  [intervalDays] int not null default 0,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [ActivityManJianSetting] (
  [id] char(36) not null primary key,
  [ActivityGiftPackageSettingId] char(36) null,
  [totalAmount] decimal(18,2) not null default 0,
  [discountAmount] decimal(18,2) not null default 0,
  [updateTime] datetime null
);

create table [ActivityShare] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [name] text null,
  [tel] text null,
  [province] text null,
  [areas] text null,
  [createTime] datetime null
);

create table [ActivityShareCorrelation] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [shareUserId] char(36) null,
  [createTime] datetime null
);

create table [ActivitySweepstakesAmountSetting] (
  [id] char(36) not null primary key,
  [ActivitySweepstakesSettingId] char(36) null,
  [amount] decimal(18,2) not null default 0,
  [count] int not null default 0,
  [isMarkWx] tinyint(1) not null default 0,
  [createTime] datetime null
);

create table [ActivitySweepstakesDetailSettings] (
  [id] char(36) not null primary key,
  [activitySweepstakesSettingsId] char(36) null,
  [activitySweepstakesSettingsItemId] char(36) null,
  [ratio] decimal(18,2) not null default 0
);

create table [ActivitySweepstakesDiscuntSetting] (
  [id] char(36) not null primary key,
  [ActivitySweepstakesSettingId] char(36) null,
  [cartype] char(36) null,
  [discount] decimal(18,2) not null default 0,
  [maxDiscountAmount] decimal(18,2) not null default 0,
  [startTime] datetime null,
  [endTime] datetime null,
  [count] int not null default 0,
  [updateTime] datetime null
);

create table [ActivitySweepstakesManJianSetting] (
  [id] char(36) not null primary key,
  [ActivitySweepstakesSettingId] char(36) null,
  [totalAmount] decimal(18,2) not null default 0,
  [discountAmount] decimal(18,2) not null default 0,
  [count] int not null default 0,
  [updateTime] datetime null
);

create table [ActivitySweepstakesMaterialSetting] (
  [id] char(36) not null primary key,
  [ActivitySweepstakesSettingId] char(36) null,
  [name] text null,
  [count] int not null default 0,
  [createTime] datetime null
);

create table [ActivitySweepstakesRecordLog] (
  [id] char(36) not null primary key,
  [activitySweepstakesSettingsId] char(36) null,
  [activitySweepstakesSettingsItemId] char(36) null,
  [userId] char(36) null,
  [isExchange] tinyint(1) not null default 0,
  [exchageTime] datetime null,
  [createTime] datetime null
);

create table [ActivitySweepstakesSettings] (
  [id] char(36) not null primary key,
  [code] text null,
  [intervalDays] int not null default 0,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [Ad] (
  [id] char(36) not null primary key,
  [title] text null,
  [sortId] int not null default 0,
  [link] text null,
  [areas] text null,
  [picture] text null,
  [location] int not null default 0,
  [ordertypes] int not null default 0,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [AdSettings] (
  [id] char(36) not null primary key,
  [title] text null,
  [areas] text null,
  [picture] text null,
  [location] int not null default 0,
  [type] int not null default 0,
  [content] text null,
  [adType] int not null default 0,
  [adCal] text null,
  [effective_start] datetime null,
  [effective_end] datetime null,
  [second] int not null default 0,
  [status] int not null default 0,
  [createTime] datetime null,
  [updateTime] datetime null
);

create table [ApplicationUpdateSetting] (
  [id] char(36) not null primary key,
  [title] text null,
  [subtitle] text null,
  [appDesc] text null,
  [applyNote] text null,
  [apUpdateTargetPlatform] text null,
  [isForceUpdate] tinyint(1) not null default 0,
  [apUpdateCode] text null,
  [apPreUpdateTime] datetime null,
  [apUpdateTime] datetime null,
  [status] int not null default 0,
  [createTime] datetime null,
  [updateTime] datetime null
);

create table [Area] (
  [id] char(36) not null primary key,
  [cityId] bigint not null default 0,
  [name] text null,
  [status] int not null default 0,
  [unifyCity] text null,
  [isOpenDriverQuality] int not null default 0,
  [isOpenMoveHouse] int not null default 0,
  [isOpenWorker] int not null default 0,
  [isOpenFreight] int not null default 0,
  [isOpenSpecialCar] int not null default 0
);

create table [AreaMonitor_Config] (
  [Id] int not null auto_increment primary key,
  [City] text null,
  [DefaultRange] decimal(18,2) not null default 0,
  [Deposit] decimal(18,2) not null default 0,
  [OperationMobile] text null,
  [OperationQrUrl] text null,
  [IsEnable] tinyint(1) not null default 0,
  [CreateTime] datetime null
);

create table [AreaMonitor_Orders] (
  [Id] int not null auto_increment primary key,
  [AreaUserId] text null,
  [OrderNo] text null,
  [Status] int not null default 0,
  [CreateTime] datetime null
);

create table [AreaMonitor_User] (
  [Id] int not null auto_increment primary key,
  [UserId] text null,
  [Name] text null,
  [Mobile] text null,
  [City] text null,
  [Area] text null,
  [AreaLat] decimal(18,6) not null default 0,
  [AreaLng] decimal(18,6) not null default 0,
  [DistributionRange] decimal(18,2) not null default 0,
  [Status] int not null default 0,
  [PayStatus] int not null default 0,
  [Remark] text null,
  [DisableWithdraw] tinyint(1) not null default 0,
  [CreateTime] datetime null
);

create table [AreaPriceRule] (
  [id] char(36) not null primary key,
  [cityId] bigint not null default 0,
  [carTypeId] int not null default 0,
  [startMileagePrice] decimal(18,2) not null default 0,
  [startMileage] decimal(18,2) not null default 0,
  [overStartMileagePrice] decimal(18,2) not null default 0,
  [manpowerPrice] decimal(18,2) not null default 0,
  [manpowerTimeOutPrice] decimal(18,2) not null default 0,
  [loadUnloadFreeTime] int not null default 0,
  [loadUnloadTimeOutPrice] decimal(18,2) not null default 0,
  [SysCommissionPrice1] decimal(18,2) not null default 0,
  [SysCommissionPrice2] decimal(18,2) not null default 0,
  [SysCommissionPrice3] decimal(18,2) not null default 0,
  [outWorkStartTime] decimal(18,2) not null default 0,
  [outWorkEndTime] decimal(18,2) not null default 0,
  [outWorkPrice] decimal(18,2) not null default 0,
  [outWorkPriceByMin] decimal(18,2) not null default 0
);

create table [AreaSettings] (
  [id] char(36) not null primary key,
  [cityId] bigint not null default 0,
  [carTypeId] int not null default 0,
  [startMileagePrice] decimal(18,2) not null default 0,
  [startMileage] decimal(18,2) not null default 0,
  [overStartMileagePrice] decimal(18,2) not null default 0,
  [manpowerPrice] decimal(18,2) not null default 0,
  [manpowerTimeOutPrice] decimal(18,2) not null default 0,
  [loadUnloadFreeTime] int not null default 0,
  [loadUnloadTimeOutPrice] decimal(18,2) not null default 0,
  [SysCommissionPrice1] decimal(18,2) not null default 0,
  [SysCommissionPrice2] decimal(18,2) not null default 0,
  [SysCommissionPrice3] decimal(18,2) not null default 0,
  [outWorkStartTime] decimal(18,2) not null default 0,
  [outWorkEndTime] decimal(18,2) not null default 0,
  [outWorkPrice] decimal(18,2) not null default 0,
  [outWorkPriceByMin] decimal(18,2) not null default 0,
  [areaId] text null,
  [areaSettingsCarTypeId] char(36) null,
  [status] int not null default 0,
  [sortId] int not null default 0,
  [freeOrdersNotVip] int not null default 0,
  [AutoOpenCount] int not null default 0,
  [ordertype] int not null default 0,
  [ManpowerPriceAsOrder] decimal(18,2) not null default 0,
  [OrderBargain] decimal(18,2) not null default 0,
  [SysCommissionFre1] decimal(18,2) not null default 0,
  [SysCommissionFre2] decimal(18,2) not null default 0,
  [SysCommissionFre3] decimal(18,2) not null default 0,
  [location] int not null default 0,
  [checkBondStatus] tinyint(1) not null default 0,
  [checkBondValue] decimal(18,2) not null default 0,
  [serviceStatus] tinyint(1) not null default 0,
  [serviceValue] decimal(18,2) not null default 0,
  [SettledStatus] tinyint(1) not null default 0,
  [SettledValue] decimal(18,2) not null default 0,
  [InfoFeeStatus] tinyint(1) not null default 0,
  [InfoFeeValue] decimal(18,2) not null default 0,
  [isOpenGreenChanel] tinyint(1) not null default 0,
  [isPrivacyOrderTel] tinyint(1) not null default 0,
  [isMovePrivacyOrderTel] tinyint(1) not null default 0,
  [orderPrivacyTelNums] text null,
  [orderDistanceStrategy] int not null default 0,
  [firstKilometers] decimal(18,2) not null default 0,
  [secondKilometers] decimal(18,2) not null default 0,
  [thridKilometers] decimal(18,2) not null default 0,
  [firstInterval] decimal(18,2) not null default 0,
  [secondInterval] decimal(18,2) not null default 0,
  [thridInterval] decimal(18,2) not null default 0,
  [remorks] text null,
  [workerPackage] text null,
  [insertTime] datetime null
);

create table [Article] (
  [id] char(36) not null primary key,
  [title] text null,
  [content] text null,
  [category] int not null default 0,
  [location] text null,
  [key] text null,
  [createTime] datetime null
);

create table [BargainLog] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [bargainNo] text null,
  [orderNo] text null,
  [bargainType] int not null default 0,
  [amount] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [remark] text null,
  [insertTime] datetime null
);

create table [BigMoveLog] (
  [Id] int not null auto_increment primary key,
  [Mobile] text null,
  [Name] text null,
  [City] text null,
  [Company] text null,
  [Content] text null,
  [IsHandle] tinyint(1) not null default 0,
  [HandlerResult] text null,
  [CreateTime] datetime null
);

create table [BondWithdraw] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [name] text null,
  [tel] text null,
  [totalBalance] decimal(18,2) not null default 0,
  [amount] decimal(18,2) not null default 0,
  [bankName] text null,
  [bankNo] text null,
  [bankUser] text null,
  [bondTradeNo] text null,
  [applyStatus] int not null default 0,
  [dealStatus] int not null default 0,
  [dealTime] datetime null,
  [remark] text null,
  [createTime] datetime null
);

create table [BusinessCooperation] (
  [Id] int not null auto_increment primary key,
  [Mobile] text null,
  [Name] text null,
  [City] text null,
  [Type] text null,
  [Content] text null,
  [IsHandler] tinyint(1) not null default 0,
  [HandlerResult] text null,
  [CreateTime] datetime null
);

create table [C_CarBrand] (
  [id] char(36) not null primary key,
  [chineseName] text null,
  [nickName] text null
);

create table [C_CarConnUser] (
  [id] char(36) not null primary key,
  [carId] char(36) null,
  [userName] text null,
  [userTel] text null,
  [relationship] text null,
  [remorks] text null
);

create table [C_CarCostsDetails] (
  [id] char(36) not null primary key,
  [carId] char(36) null,
  [servicesAmount] decimal(18,2) null,
  [businessInsuranceAmount] decimal(18,2) null,
  [compulsoryInsuranceAmount] decimal(18,2) null,
  [trafficOneSeasonAmount] decimal(18,2) null,
  [trafficTwoSeasonAmount] decimal(18,2) null,
  [trafficThreeSeasonAmount] decimal(18,2) null,
  [trafficFourSeasonAmount] decimal(18,2) null,
  [discountAmunt] decimal(18,2) null,
  [arrearageAmount] decimal(18,2) null,
  [totalAmount] decimal(18,2) null
);

create table [C_CarDateDetail] (
  [id] char(36) not null primary key,
  [carId] char(36) null,
  [carPlateRegisterDate] datetime null,
  [carDengPingDate] datetime null,
  [carShangYeXianDate] datetime null,
  [carQiangZhiXianDate] datetime null
);

create table [C_CarImageDetail] (
  [id] char(36) not null primary key,
  [carId] char(36) null,
  [imgIdCard] text null,
  [imgIdCard2] text null,
  [imgJiaShiZheng] text null,
  [imgCertificate] text null,
  [imgXinShiZheng] text null,
  [imgDengJiZheng] text null,
  [imgQingZhiBaoDan] text null,
  [imgShangXianBaoDan] text null
);

create table [C_CarInfo] (
  [id] char(36) not null primary key,
  [driverName] text null,
  [tel] text null,
  [idCardNum] text null,
  [originCity] text null,
  [city] text null,
  [carType] char(36) null,
  [carBrand] char(36) null,
  [carCode] text null,
  [plateNo] text null,
  [carEngineNo] text null,
  [carUniqCode] text null,
  [status] int not null default 0,
  [remorks] text null,
  [createTime] datetime null,
  [updateTime] datetime null
);

create table [C_CarInsuranceRecord] (
  [id] char(36) not null primary key,
  [carId] char(36) null,
  [content] text null,
  [contentPicture] char(36) null,
  [contentPicture1] char(36) null,
  [remorks] text null,
  [createTime] datetime null
);

create table [C_CarResources] (
  [id] char(36) not null primary key,
  [path] text null,
  [createTime] datetime null
);

create table [C_CarType] (
  [id] char(36) not null primary key,
  [typeCode] int not null default 0,
  [typeName] text null
);

create table [Car] (
  [id] char(36) not null primary key,
  [name] text null,
  [tel] text null,
  [logo] text null
);

create table [CarAreaSetting] (
  [id] char(36) not null primary key,
  [areaId] text null,
  [carTypeId] char(36) null,
  [sortId] int not null default 0,
  [status] int not null default 0,
  [insertTime] datetime null,
  [updateTime] datetime null
);

create table [CarPushAreaSetting] (
  [id] char(36) not null primary key,
  [areaId] text null,
  [carTypeId] char(36) null,
  [checkBondStatus] tinyint(1) not null default 0,
  [status] int not null default 0,
  [insertTime] datetime null,
  [updateTime] datetime null
);

create table [CarTypeCapitity] (
  [id] char(36) not null primary key,
  [name] text null,
  [code] int not null default 0,
  [capacity] text null,
  [length] text null,
  [size] text null,
  [height] text null,
  [content] text null,
  [lengthlist] text null,
  [remorks2] text null,
  [status] int not null default 0,
  [CanServicesMinPeopleCount] int not null default 0,
  [insertTime] datetime null
);

create table [CarTypeDictionary] (
  [id] char(36) not null primary key,
  [code] int not null default 0,
  [name] text null,
  [remorks] text null,
  [remorks2] text null,
  [status] int not null default 0,
  [sortId] int not null default 0,
  [capacity] decimal(18,2) not null default 0,
  [length] decimal(18,2) not null default 0,
  [width] decimal(18,2) not null default 0,
  [height] decimal(18,2) not null default 0,
  [picture] text null,
  [picture1] text null,
  [cardName] text null,
  [content] text null,
  [serverDesc] text null,
  [CanServicesMinPeopleCount] int not null default 0,
  [CanServicesMaxPeopleCount] int not null default 0,
  [CanServicesDefaultPeopleCount] int not null default 0,
  [isCanServicesItem] int not null default 0,
  [moveHomeLenth] text null,
  [specialCarGroup] text null,
  [IsShowLength] tinyint(1) not null default 0,
  [IsNeedCarNo] tinyint(1) not null default 0,
  [minPushValue] decimal(18,2) not null default 0,
  [maxPushValue] decimal(18,2) not null default 0,
  [capacityDesc] text null,
  [sizeDesc] text null,
  [heightDesc] text null,
  [lengthDesc] text null,
  [specialCarTitle] text null,
  [specialCarDesc] text null,
  [specialCarTitle2] text null,
  [specialCarDesc2] text null,
  [insertTime] datetime null,
  [updateTime] datetime null
);

create table [CarTypeFeature] (
  [id] char(36) not null primary key,
  [carTypeDictionaryId] char(36) null,
  [carTypeFeatureDictionaryId] char(36) null
);

create table [CarTypeFeatureDictionary] (
  [id] char(36) not null primary key,
  [featureName] text null,
  [remorks] text null
);

create table [CarTypePackage] (
  [id] char(36) not null primary key,
  [carTypeDictionaryId] char(36) null,
  [packageId] char(36) null
);

create table [CarTypePricetbl] (
  [Id] char(36) not null primary key,
  [Sku] text null,
  [CarCode] int not null default 0,
  [City] text null,
  [dayPrice] decimal(18,2) not null default 0,
  [hourPrice] decimal(18,2) not null default 0,
  [perPrice] decimal(18,2) not null default 0,
  [startMileagePrice] decimal(18,2) not null default 0,
  [startMileage] decimal(18,2) not null default 0,
  [overStartMileagePrice] decimal(18,2) not null default 0,
  [driRunFee] decimal(18,2) not null default 0,
  [driverHeplFee] decimal(18,2) not null default 0,
  [driverHelpFee2] decimal(18,2) not null default 0,
  [driverMoveFee] decimal(18,2) not null default 0,
  [driverMoveFee2] decimal(18,2) not null default 0,
  [driverGiveHand] decimal(18,2) not null default 0,
  [driverGiveHand2] decimal(18,2) not null default 0,
  [Remark] text null,
  [CreateTime] datetime null
);

create table [City] (
  [id] bigint not null auto_increment primary key,
  [name] text null,
  [pid] bigint not null default 0,
  [level] int not null default 0,
  [shorturl1] text null,
  [shorturl2] text null,
  [qr1] text null,
  [qr2] text null,
  [isOpenDriverQr] int not null default 0,
  [isOpenWorkerQr] int not null default 0
);

create table [CityCarPrice] (
  [id] char(36) not null primary key,
  [remark] text null,
  [carCode] int not null default 0,
  [areas] text null,
  [carryFee] decimal(18,2) not null default 0,
  [over50] decimal(18,2) not null default 0,
  [overtimeFee] decimal(18,2) not null default 0,
  [driverHelpFee] decimal(18,2) not null default 0,
  [driverMoveFee] decimal(18,2) not null default 0,
  [floorPrice] decimal(18,2) not null default 0,
  [dryRunFee] decimal(18,2) not null default 0,
  [stopPrice] decimal(18,2) not null default 0,
  [createTime] datetime null
);

create table [Comment] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [shipperId] text null,
  [driverId] text null,
  [carType] int not null default 0,
  [star] int not null default 0,
  [content] text null,
  [pics] text null,
  [reason] text null,
  [dealUser] text null,
  [dealTime] datetime null,
  [status] int not null default 0,
  [enabled] int not null default 0,
  [createTime] datetime null
);

create table [CustomerCenterQuestion] (
  [id] char(36) not null primary key,
  [reciveType] text null,
  [questionType] int not null default 0,
  [describe] text null,
  [answer] text null,
  [createTime] datetime null,
  [updateTime] datetime null
);

create table [CustomerCenterQuestionRecord] (
  [id] char(36) not null primary key,
  [customerCenterQuestionId] char(36) null,
  [userId] char(36) null,
  [reciveType] text null,
  [status] tinyint(1) not null default 0,
  [reason] text null,
  [operateUser] text null,
  [operateTime] datetime null,
  [createTime] datetime null
);

create table [CustomerCenterUnsolved] (
  [id] char(36) not null primary key,
  [title] text null,
  [createTime] datetime null
);

create table [CustomerCenterUnsolvedCorrelation] (
  [id] char(36) not null primary key,
  [customerCenterQuestionId] char(36) null,
  [customerCenterUnsolvedId] char(36) null
);

create table [Device] (
  [id] char(36) not null primary key,
  [userid] text null,
  [DevicesSysType] text null,
  [DevicesSysVersion] text null,
  [AppVersion] text null,
  [Flag] text null
);

create table [DeviceLogInfo] (
  [id] char(36) not null primary key,
  [userid] text null,
  [leavel] int not null default 0,
  [DevicesSysType] text null,
  [AppVersion] text null,
  [content] text null,
  [createTime] datetime null
);

create table [Discount] (
  [id] char(36) not null primary key,
  [no] int not null default 0,
  [describe] text null,
  [getType] int not null default 0,
  [orderTypes] int not null default 0,
  [maxGet] int not null default 0,
  [amount] decimal(18,2) not null default 0,
  [totalCount] int not null default 0,
  [getCount] int not null default 0,
  [levelCount] int not null default 0,
  [minAmount] decimal(18,2) not null default 0,
  [enabled] tinyint(1) not null default 0,
  [timeOutDay] int not null default 0,
  [areas] text null,
  [picture] text null,
  [isGroup] tinyint(1) not null default 0,
  [createTime] datetime null
);

create table [DiscountGroup] (
  [id] char(36) not null primary key,
  [describe] text null,
  [areas] text null,
  [picture] text null,
  [createTime] datetime null
);

create table [DisountGroupCorrelation] (
  [id] char(36) not null primary key,
  [groupId] char(36) null,
  [discountId] char(36) null
);

create table [DriverAwardRecord] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [name] text null,
  [tel] text null,
  [awardAmount] decimal(18,2) not null default 0,
  [totalBalance] decimal(18,2) not null default 0,
  [applyStatus] int not null default 0,
  [dealStatus] int not null default 0,
  [dealTime] datetime null,
  [reason] text null,
  [remark] text null,
  [createTime] datetime null
);

create table [DriverAwardSettting] (
  [id] char(36) not null primary key,
  [areaId] text null,
  [carTypeId] char(36) null,
  [awardAmount] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [remorks] text null,
  [createTime] datetime null
);

create table [DriverBonus] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [orderNo] text null,
  [evaluateStar] int not null default 0,
  [amount] decimal(18,2) not null default 0,
  [finishedTime] datetime null
);

create table [DriverCollerUserRecord] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [collerUser] text null,
  [collerTime] datetime null,
  [status] int not null default 0,
  [remorks] text null
);

create table [DriverInviteAccountLog] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [amount] decimal(18,2) not null default 0,
  [totalBalance] decimal(18,2) not null default 0,
  [type] int not null default 0,
  [applyStatus] int not null default 0,
  [dealStatus] int not null default 0,
  [dealTime] datetime null,
  [reason] text null,
  [createTime] datetime null
);

create table [DriverInviteCorrelation] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [inviteUserId] char(36) null,
  [uniqCode] text null,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [DriverInviteRecord] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [trainTime] datetime null,
  [trainArea] int not null default 0,
  [trainTempMessageType] int not null default 0,
  [trainTempMessageContent] text null,
  [status] int not null default 0,
  [errorType] int not null default 0,
  [errorMessage] text null,
  [invateUser] text null,
  [remorks] text null,
  [createTime] datetime null
);

create table [DriverInviteSetting] (
  [id] char(36) not null primary key,
  [areaId] text null,
  [carTypeId] char(36) null,
  [amount] decimal(18,2) not null default 0,
  [finishedOrderAmount] decimal(18,2) not null default 0,
  [finishedOrderCount] int not null default 0,
  [status] int not null default 0,
  [remorks] text null,
  [createTime] datetime null
);

create table [DriverOrderAwardSetting] (
  [id] char(36) not null primary key,
  [areaId] int not null default 0,
  [carTypeId] char(36) null,
  [finishedOrderCount] int not null default 0,
  [awardAmount] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [remorks] text null,
  [createTime] datetime null
);

create table [DriverPoint] (
  [id] char(36) not null primary key,
  [userId] text null,
  [city] text null,
  [lng] decimal(18,6) not null default 0,
  [lat] decimal(18,6) not null default 0,
  [updateTime] datetime null
);

create table [DriverRanking] (
  [id] char(36) not null primary key,
  [driverId] char(36) null,
  [driverName] text null,
  [driverTel] text null,
  [areaName] text null,
  [finishOrderCount] int not null default 0,
  [fiveStarOrderCount] int not null default 0,
  [orderSalary] decimal(18,2) not null default 0,
  [insertTime] datetime null
);

create table [DriverSchoolSetting] (
  [id] char(36) not null primary key,
  [title] text null,
  [picture] text null,
  [type] int not null default 0,
  [location] int not null default 0,
  [sortId] int not null default 0,
  [content] text null,
  [contents] text null,
  [remorks] text null,
  [createTime] datetime null,
  [updateTime] datetime null
);

create table [DriverSchoolSettingRead] (
  [id] char(36) not null primary key,
  [userId] text null,
  [schoolSettingId] char(36) null,
  [StudyCount] int not null default 0,
  [createTime] datetime null
);

create table [DriverSignInRecord] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [inviteId] char(36) null,
  [signInArea] int not null default 0,
  [signInTime] datetime null,
  [status] int not null default 0,
  [signInUser] text null,
  [remorks] text null
);

create table [DriverValidateHistoryRecord] (
  [id] char(36) not null primary key,
  [driverId] char(36) null,
  [driverValidateSettingId] char(36) null,
  [resourcesPictureId] char(36) null,
  [validatePictureId] char(36) null,
  [status] int not null default 0,
  [statusMsg] text null,
  [remorks] text null,
  [insertTime] datetime null
);

create table [DriverValidateSetting] (
  [id] char(36) not null primary key,
  [areaId] text null,
  [carTypeId] text null,
  [resourcesPictureId] char(36) null,
  [resourcesPictureId2] char(36) null,
  [resourcesPictureId3] char(36) null,
  [startValidateTime] datetime null,
  [endValidateTime] datetime null,
  [status] int not null default 0,
  [remorks] text null,
  [systemNote] text null,
  [notifly] text null,
  [createTime] datetime null,
  [updateTime] datetime null
);

create table [DriverVehicleChangeRecord] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [oldCarType] int not null default 0,
  [newCarType] int not null default 0,
  [oldCarNo] text null,
  [newCarNo] text null,
  [status] int not null default 0,
  [createTime] datetime null,
  [updateTime] datetime null
);

create table [DriverWorkSetting] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [startTime] text null,
  [endTime] text null,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [EmployApply] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [workerId] char(36) null,
  [workerName] text null,
  [workerTel] text null,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [EmployOrder] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [title] text null,
  [city] text null,
  [shipperId] char(36) null,
  [shipperName] text null,
  [shipperTel] text null,
  [workerType] int not null default 0,
  [workerTypeId] char(36) null,
  [workerTypeName] text null,
  [employType] int not null default 0,
  [recruitType] text null,
  [recruitTime] text null,
  [unitName] text null,
  [salary] decimal(18,2) not null default 0,
  [labels] text null,
  [addressTitle] text null,
  [detailAddress] text null,
  [lng] decimal(18,6) not null default 0,
  [lat] decimal(18,6) not null default 0,
  [browseCount] int not null default 0,
  [applyCount] int not null default 0,
  [terminalType] int not null default 0,
  [remark] text null,
  [status] int not null default 0,
  [createTime] datetime null,
  [endTime] datetime null,
  [finishTime] datetime null
);

create table [Endorser] (
  [id] char(36) not null primary key,
  [name] text null,
  [tel] text null,
  [uniqcode] text null,
  [city] text null,
  [professionId] char(36) null,
  [isLock] tinyint(1) not null default 0,
  [flag] text null,
  [totalAmount] decimal(18,2) not null default 0,
  [createTime] datetime null
);

create table [EndorserCorrelation] (
  [id] char(36) not null primary key,
  [endorserId] char(36) null,
  [userId] char(36) null,
  [createTime] datetime null
);

create table [EndorserDictionary] (
  [Id] char(36) not null primary key,
  [value] text null
);

create table [EndorserWithdraw] (
  [id] char(36) not null primary key,
  [endorserId] char(36) null,
  [amount] decimal(18,2) not null default 0,
  [totalBalance] decimal(18,2) not null default 0,
  [onAmount] decimal(18,2) not null default 0,
  [offAmount] decimal(18,2) not null default 0,
  [bankName] text null,
  [bankNo] text null,
  [bankUser] text null,
  [applyStatus] int not null default 0,
  [dealStatus] int not null default 0,
  [remarks] text null,
  [dealTime] datetime null,
  [createTime] datetime null
);

create table [EnterpriseCooperation] (
  [id] char(36) not null primary key,
  [name] text null,
  [city] text null,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [EnterpriseCorrelation] (
  [id] char(36) not null primary key,
  [enterpriseId] char(36) null,
  [userId] char(36) null,
  [remorks] text null
);

create table [EnterpriseRechargeRecord] (
  [id] int not null auto_increment primary key,
  [enterpriseId] char(36) null,
  [amount] decimal(18,2) not null default 0,
  [giveAmount] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [payType] int not null default 0,
  [tradeNo] text null,
  [operatorUser] text null,
  [createTime] datetime null
);

create table [EnterpriseSetting] (
  [id] char(36) not null primary key,
  [name] text null,
  [creditCode] text null,
  [businessLicense] text null,
  [sysName] text null,
  [sysTel] text null,
  [invatCode] text null,
  [balance] decimal(18,2) not null default 0,
  [chargeName] text null,
  [chargeTel] text null,
  [followUser] text null,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [EnterSnapRecord] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [userId] char(36) null,
  [createTime] datetime null
);

create table [Feedback] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [userType] int not null default 0,
  [userName] text null,
  [userTel] text null,
  [content] text null,
  [contentPicture] text null,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [FeedBackProcessDetail] (
  [id] char(36) not null primary key,
  [feedbackId] char(36) null,
  [managerId] text null,
  [status] int not null default 0,
  [statusMsg] text null,
  [remorks] text null,
  [updateTime] datetime null
);

create table [FriendApply] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [friendId] char(36) null,
  [province] text null,
  [city] text null,
  [village] text null,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [GongfuRecord] (
  [id] char(36) not null primary key,
  [BusinessId] char(36) null,
  [UserType] int not null default 0,
  [ReceiveName] text null,
  [ReceiveTel] text null,
  [DetailAddr] text null,
  [DressSize] text null,
  [count] int not null default 0,
  [OrderNo] text null,
  [Remark] text null,
  [CreateTime] datetime null
);

create table [HelpDiscountLog] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [helpUserId] char(36) null,
  [discountId] char(36) null,
  [amount] decimal(18,2) not null default 0,
  [getType] int not null default 0,
  [createTime] datetime null
);

create table [Invoice] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [orderNo] text null,
  [title] text null,
  [taxCode] text null,
  [type] int not null default 0,
  [content] text null,
  [category] text null,
  [amount] decimal(18,2) not null default 0,
  [userName] text null,
  [userTel] text null,
  [userAddress] text null,
  [status] int not null default 0,
  [remark] text null,
  [operatorUser] text null,
  [createTime] datetime null,
  [dealTime] datetime null
);

create table [LargeOrder] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [OrderTypes] int not null default 0,
  [bookType] int not null default 0,
  [status] int not null default 0,
  [cancelStatus] int not null default 0,
  [cancelRemarks] text null,
  [areaName] text null,
  [channel] text null,
  [TerminalType] int not null default 0,
  [shipperId] text null,
  [shipperTel] text null,
  [yhId] char(36) null,
  [yhName] text null,
  [yhTel] text null,
  [businessId] text null,
  [grName] text null,
  [grType] int not null default 0,
  [carNo] text null,
  [enterpriseId] text null,
  [isCarGroupOrder] int not null default 0,
  [GroupId] char(36) null,
  [MoveHomeType] int not null default 0,
  [CanServicesPeopleCount] int not null default 0,
  [startAddress] text null,
  [stopAddress] text null,
  [endAddress] text null,
  [StartAddressesLat] decimal(18,6) not null default 0,
  [StartAddressesLng] decimal(18,6) not null default 0,
  [EndAddressesLat] decimal(18,6) not null default 0,
  [EndAddressesLng] decimal(18,6) not null default 0,
  [totalDistance] decimal(18,2) not null default 0,
  [initOnePrice] decimal(18,2) not null default 0,
  [totalAmount] decimal(18,2) not null default 0,
  [discountAmount] decimal(18,2) not null default 0,
  [isPay] int not null default 0,
  [payType] int null,
  [transNo] text null,
  [bookTime] datetime null,
  [createTime] datetime null,
  [snapTime] datetime null,
  [serviceTime] datetime null,
  [serviceCompletedTime] datetime null,
  [payTime] datetime null,
  [finishTime] datetime null,
  [remark] text null,
  [remark2] text null,
  [changeStatusNote] text null,
  [survivalState] int not null default 0,
  [survivalRemark] text null,
  [ReasonType] int not null default 0,
  [LockStatus] int not null default 0,
  [IsMatchOrder] int not null default 0,
  [FollowOrder] int not null default 0,
  [OffLine] int not null default 0,
  [reviewStatus] int not null default 0,
  [FollowUser] text null,
  [TelRecord] text null,
  [OrderFeatureDic] text null,
  [WorkerPic] text null,
  [supplyNotePic] text null,
  [evaluateID] char(36) null
);

create table [LoginByThridPartyAliPay] (
  [id] char(36) not null primary key,
  [alipayUserId] text null,
  [nick_name] text null,
  [createTime] datetime null
);

create table [LoginByThridPartyWx] (
  [id] char(36) not null primary key,
  [openId] text null,
  [nickname] text null,
  [createTime] datetime null
);

create table [LoginToken] (
  [id] char(36) not null primary key,
  [userId] text null,
  [type] int not null default 0,
  [token] text null,
  [createTime] datetime null
);

create table [Manager] (
  [id] int not null auto_increment primary key,
  [role_id] int not null default 0,
  [role_type] int not null default 0,
  [user_name] text null,
  [password] text null,
  [salt] text null,
  [real_name] text null,
  [telephone] text null,
  [email] text null,
  [is_lock] int not null default 0,
  [add_time] datetime null,
  [areaname] text null,
  [channel] text null
);

create table [ManagerLog] (
  [id] int not null auto_increment primary key,
  [user_id] int not null default 0,
  [user_name] text null,
  [action_type] text null,
  [remark] text null,
  [content_key] text null,
  [category] int not null default 0,
  [user_ip] text null,
  [add_time] datetime null
);

create table [ManagerRoleValue] (
  [id] int not null auto_increment primary key,
  [role_id] int not null default 0,
  [nav_name] text null,
  [action_type] text null
);

create table [ManagerSetttings] (
  [id] int not null auto_increment primary key,
  [managerId] int not null default 0,
  [isAllowOpen] int not null default 0,
  [openStartTime] time null,
  [openEndTime] time null
);

create table [Message] (
  [id] char(36) not null primary key,
  [title] text null,
  [content] text null,
  [messageType] int not null default 0,
  [getType] int not null default 0,
  [sendType] int not null default 0,
  [userId] char(36) null,
  [userType] int not null default 0,
  [orderNo] text null,
  [orderTypes] int not null default 0,
  [carcodes] text null,
  [citys] text null,
  [link] text null,
  [topMsg] int not null default 0,
  [createTime] datetime null
);

create table [Navigation] (
  [id] int not null auto_increment primary key,
  [parent_id] int not null default 0,
  [name] text null,
  [title] text null,
  [link_url] text null,
  [sort_id] int not null default 0,
  [is_lock] int not null default 0,
  [action_type] text null
);

create table [NoOpenOrder] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [OrderTypes] int not null default 0,
  [bookType] int not null default 0,
  [status] int not null default 0,
  [cancelStatus] int not null default 0,
  [cancelRemarks] text null,
  [areaName] text null,
  [channel] text null,
  [TerminalType] int not null default 0,
  [shipperId] text null,
  [shipperTel] text null,
  [yhId] char(36) null,
  [yhName] text null,
  [yhTel] text null,
  [businessId] text null,
  [grName] text null,
  [grType] int not null default 0,
  [carNo] text null,
  [enterpriseId] text null,
  [isCarGroupOrder] int not null default 0,
  [GroupId] char(36) null,
  [MoveHomeType] int not null default 0,
  [CanServicesPeopleCount] int not null default 0,
  [startAddress] text null,
  [stopAddress] text null,
  [endAddress] text null,
  [StartAddressesLat] decimal(18,6) not null default 0,
  [StartAddressesLng] decimal(18,6) not null default 0,
  [EndAddressesLat] decimal(18,6) not null default 0,
  [EndAddressesLng] decimal(18,6) not null default 0,
  [totalDistance] decimal(18,2) not null default 0,
  [initOnePrice] decimal(18,2) not null default 0,
  [totalAmount] decimal(18,2) not null default 0,
  [discountAmount] decimal(18,2) not null default 0,
  [isPay] int not null default 0,
  [payType] int null,
  [transNo] text null,
  [bookTime] datetime null,
  [createTime] datetime null,
  [snapTime] datetime null,
  [serviceTime] datetime null,
  [serviceCompletedTime] datetime null,
  [payTime] datetime null,
  [finishTime] datetime null,
  [remark] text null,
  [remark2] text null,
  [changeStatusNote] text null,
  [survivalState] int not null default 0,
  [survivalRemark] text null,
  [ReasonType] int not null default 0,
  [LockStatus] int not null default 0,
  [IsMatchOrder] int not null default 0,
  [FollowOrder] int not null default 0,
  [OffLine] int not null default 0,
  [reviewStatus] int not null default 0,
  [FollowUser] text null,
  [TelRecord] text null,
  [OrderFeatureDic] text null,
  [WorkerPic] text null,
  [supplyNotePic] text null,
  [evaluateID] char(36) null
);

create table [Noticetbl] (
  [id] char(36) not null primary key,
  [title] text null,
  [intro] text null,
  [type] int not null default 0,
  [userType] int not null default 0,
  [sortId] int not null default 0,
  [createTime] datetime null
);

create table [OfficialEventsSetting] (
  [id] char(36) not null primary key,
  [title] text null,
  [link] text null,
  [link2] text null,
  [areas] text null,
  [picture] text null,
  [location] int not null default 0,
  [type] int not null default 0,
  [sorted] int not null default 0,
  [ordertypes] int not null default 0,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [Order] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [OrderTypes] int not null default 0,
  [bookType] int not null default 0,
  [status] int not null default 0,
  [cancelStatus] int not null default 0,
  [cancelRemarks] text null,
  [areaName] text null,
  [channel] text null,
  [TerminalType] int not null default 0,
  [shipperId] text null,
  [shipperTel] text null,
  [yhId] char(36) null,
  [yhName] text null,
  [yhTel] text null,
  [businessId] text null,
  [grName] text null,
  [grType] int not null default 0,
  [carNo] text null,
  [enterpriseId] text null,
  [isCarGroupOrder] int not null default 0,
  [GroupId] char(36) null,
  [MoveHomeType] int not null default 0,
  [CanServicesPeopleCount] int not null default 0,
  [startAddress] text null,
  [stopAddress] text null,
  [endAddress] text null,
  [StartAddressesLat] decimal(18,6) not null default 0,
  [StartAddressesLng] decimal(18,6) not null default 0,
  [EndAddressesLat] decimal(18,6) not null default 0,
  [EndAddressesLng] decimal(18,6) not null default 0,
  [totalDistance] decimal(18,2) not null default 0,
  [initOnePrice] decimal(18,2) not null default 0,
  [totalAmount] decimal(18,2) not null default 0,
  [discountAmount] decimal(18,2) not null default 0,
  [isPay] int not null default 0,
  [payType] int null,
  [transNo] text null,
  [bookTime] datetime null,
  [createTime] datetime null,
  [snapTime] datetime null,
  [serviceTime] datetime null,
  [serviceCompletedTime] datetime null,
  [payTime] datetime null,
  [finishTime] datetime null,
  [remark] text null,
  [remark2] text null,
  [changeStatusNote] text null,
  [survivalState] int not null default 0,
  [survivalRemark] text null,
  [ReasonType] int not null default 0,
  [LockStatus] int not null default 0,
  [IsMatchOrder] int not null default 0,
  [FollowOrder] int not null default 0,
  [OffLine] int not null default 0,
  [reviewStatus] int not null default 0,
  [FollowUser] text null,
  [TelRecord] text null,
  [OrderFeatureDic] text null,
  [WorkerPic] text null,
  [supplyNotePic] text null,
  [evaluateID] char(36) null
);

create table [OrderDictionary] (
  [id] char(36) not null primary key,
  [uniqId] char(36) null,
  [type] int not null default 0,
  [value] text null,
  [userType] int not null default 0,
  [sortId] int not null default 0,
  [flag] text null,
  [areas] text null,
  [status] int not null default 0,
  [star] int not null default 0,
  [correspSouce] decimal(18,2) not null default 0,
  [reasonType] int not null default 0,
  [createTime] datetime null
);

create table [OrderDyplsapiVoiceResource] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [downloadUrl] text null,
  [saveUrl] text null,
  [isDownload] tinyint(1) not null default 0,
  [remorks] text null,
  [createTime] datetime null
);

create table [OrderEstimate] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [estimateDistance] decimal(18,2) not null default 0,
  [estimateAmount] decimal(18,2) not null default 0,
  [estimateMinutes] int not null default 0,
  [content] text null,
  [createTime] datetime null
);

create table [OrderGroup] (
  [id] char(36) not null primary key,
  [title] text null,
  [areaName] text null,
  [carType] int not null default 0,
  [carCount] int not null default 0,
  [pushStatus] int not null default 0,
  [status] int not null default 0,
  [totalAmount] decimal(18,2) not null default 0,
  [startAddress] text null,
  [startTitle] text null,
  [startlat] decimal(18,6) not null default 0,
  [startlng] decimal(18,6) not null default 0,
  [stopAddress] text null,
  [stopTitle] text null,
  [stoplat] decimal(18,6) not null default 0,
  [stoplng] decimal(18,6) not null default 0,
  [endAddress] text null,
  [endTitle] text null,
  [endlat] decimal(18,6) not null default 0,
  [endlng] decimal(18,6) not null default 0,
  [remark] text null,
  [isPay] tinyint(1) not null default 0,
  [payRemorks] text null,
  [createTime] datetime null
);

create table [OrderInfoAnalysis] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [dictionaryId] char(36) null,
  [type] int not null default 0,
  [insertTime] datetime null
);

create table [OrderItem] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [type] int not null default 0,
  [title] text null,
  [address] text null,
  [lat] decimal(18,6) not null default 0,
  [lng] decimal(18,6) not null default 0,
  [sortId] int not null default 0,
  [createTime] datetime null
);

create table [OrderLocation] (
  [id] char(36) not null primary key,
  [userId] text null,
  [lat] decimal(18,6) not null default 0,
  [lng] decimal(18,6) not null default 0,
  [course] decimal(18,2) not null default 0,
  [speed] decimal(18,2) not null default 0,
  [insertTime] datetime null
);

create table [OrderPackage] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [packageId] char(36) null,
  [count] int not null default 0,
  [createTime] datetime null
);

create table [OrderPackageInput] (
  [Id] char(36) not null primary key,
  [Count] int not null default 0
);

create table [OrderPrivacyPoolSetting] (
  [id] char(36) not null primary key,
  [telNum] text null,
  [poolKey] text null,
  [telType] int not null default 0,
  [status] text null,
  [area] text null,
  [remorks] text null,
  [payTime] datetime null,
  [createTime] datetime null
);

create table [OrderPrivacyVoiceResource] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [downloadUrl] text null,
  [saveUrl] text null,
  [isDownload] tinyint(1) not null default 0,
  [remorks] text null,
  [createTime] datetime null
);

create table [OrderStopAddressInfo] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [title] text null,
  [address] text null,
  [lat] decimal(18,6) not null default 0,
  [lng] decimal(18,6) not null default 0,
  [sortId] int not null default 0,
  [arriveTime] datetime null,
  [createTime] datetime null
);

create table [OrderTransactionLog] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [transactionNo] text null,
  [outno] text null,
  [status] int not null default 0,
  [payAmount] decimal(18,2) null,
  [flag] text null,
  [cartypeIds] text null,
  [ordertypes] int not null default 0,
  [sku] text null,
  [isRefund] tinyint(1) not null default 0,
  [refundTime] datetime null,
  [insertTime] datetime null
);

create table [OrderViolationLog] (
  [Id] int not null auto_increment primary key,
  [OrderNo] text null,
  [UserId] text null,
  [Mobile] text null,
  [Content] text null,
  [IsHandle] tinyint(1) not null default 0,
  [HandleResult] text null,
  [HandleTime] datetime null,
  [CreateTime] datetime null
);

create table [Package] (
  [id] char(36) not null primary key,
  [name] text null,
  [areas] text null,
  [desc2b] text null,
  [desc2c] text null,
  [price] decimal(18,2) not null default 0,
  [sortid] int not null default 0,
  [groupName] text null,
  [groupName2] text null,
  [groupDesc1] text null,
  [groupDesc2] text null,
  [groupNameDesc] text null,
  [UnitName] text null,
  [ControlType] int not null default 0,
  [moveHomeType] int not null default 0,
  [OrderEstimateShow] int not null default 0,
  [TargetPeople] int not null default 0,
  [ImgGroup1] text null,
  [ImgGroup2] text null,
  [ImgPackage] text null
);

create table [PartnerOrder] (
  [id] char(36) not null primary key,
  [partnerId] text null,
  [userId] text null,
  [tel] text null,
  [orderNo] text null,
  [amount] decimal(18,2) not null default 0,
  [brokerage] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [PhotoRecord] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [PictureId] char(36) null,
  [backOrderPic] text null,
  [createTime] datetime null
);

create table [Picture] (
  [id] char(36) not null primary key,
  [path] text null,
  [fileMd5] text null,
  [createTime] datetime null
);

create table [PreSendDiscountRecord] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [discountId] char(36) null,
  [operatorUser] text null,
  [reason] text null,
  [status] int not null default 0,
  [remorks] text null,
  [insertTime] datetime null,
  [updateTime] datetime null
);

create table [PushAreaLeavelSetting] (
  [id] int not null auto_increment primary key,
  [areaId] text null,
  [userLeavelId] char(36) null,
  [pushLeavel] text null,
  [status] int not null default 0,
  [insertTime] datetime null
);

create table [PushOrderRecordLog] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [userId] text null,
  [mobileId] text null,
  [pushType] int not null default 0,
  [range] int not null default 0,
  [distance] decimal(18,2) not null default 0,
  [createTime] datetime null
);

create table [QuestionCategory] (
  [id] char(36) not null primary key,
  [name] text null,
  [remorks] text null
);

create table [QuestionProcessFlow] (
  [id] char(36) not null primary key,
  [questionId] char(36) null,
  [managerId] text null,
  [status] int not null default 0,
  [statusMsg] text null,
  [remorks] text null,
  [updateTime] datetime null
);

create table [QuestionRecordLog] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [category] char(36) null,
  [status] text null,
  [content] text null,
  [insertTime] datetime null,
  [updateTime] datetime null
);

create table [ReceiveAddress] (
  [id] char(36) not null primary key,
  [userId] text null,
  [userType] int not null default 0,
  [Areaname] text null,
  [address] text null,
  [createTime] datetime null
);

create table [Reminder] (
  [id] char(36) not null primary key,
  [content] text null,
  [area] text null,
  [reciveType] text null,
  [orderTypes] int not null default 0,
  [isThoughtout] tinyint(1) not null default 0,
  [startTime] datetime null,
  [endTime] datetime null,
  [createTime] datetime null
);

create table [SendMoneyLog] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [amount] decimal(18,2) not null default 0,
  [createTime] datetime null
);

create table [Setting] (
  [id] varchar(64) not null primary key,
  [value] text null
);

create table [SFWithdraw] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [amount] decimal(18,2) not null default 0,
  [totalBalance] decimal(18,2) not null default 0,
  [onAmount] decimal(18,2) not null default 0,
  [offAmount] decimal(18,2) not null default 0,
  [bankName] text null,
  [bankNo] text null,
  [bankUser] text null,
  [applyStatus] int not null default 0,
  [dealStatus] int not null default 0,
  [dealTime] datetime null,
  [remark] text null,
  [createTime] datetime null
);

create table [sms] (
  [id] char(36) not null primary key,
  [tel] text null,
  [code] text null,
  [content] text null,
  [createTime] datetime null
);

create table [SnapOrderTbl] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [userId] text null,
  [OrderTypes] int not null default 0,
  [lng] decimal(18,6) not null default 0,
  [lat] decimal(18,6) not null default 0,
  [distance] decimal(18,2) not null default 0,
  [createTime] datetime null
);

create table [SpecialUser] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [username] text null,
  [type] int not null default 0,
  [status] int not null default 0,
  [isLock] tinyint(1) not null default 0,
  [remorks] text null,
  [createTime] datetime null
);

create table [Stevedore] (
  [id] char(36) not null primary key,
  [name] text null,
  [tel] text null,
  [city] text null,
  [carType] int not null default 0,
  [avatar] text null,
  [ImgHealthCard] text null,
  [ImgIdCard] text null,
  [ImgIdCardInHand] text null,
  [isLock] tinyint(1) not null default 0,
  [status] int not null default 0,
  [statusMsg] text null,
  [baseInfoStatus] int not null default 0,
  [baseInfoStatusMsg] text null,
  [bondStatus] int not null default 0,
  [bondStatusMsg] text null,
  [trainStatus] int not null default 0,
  [trainStatusMsg] text null,
  [createTime] datetime null,
  [updateTime] datetime null
);

create table [Subject] (
  [id] char(36) not null primary key,
  [questionId] char(36) null,
  [answerdId] char(36) null
);

create table [SubjectAreaSetting] (
  [id] char(36) not null primary key,
  [areaId] text null,
  [carTypeId] char(36) null,
  [subjectId] char(36) null,
  [createTime] datetime null
);

create table [SubjectCategory] (
  [id] char(36) not null primary key,
  [name] text null
);

create table [SubjectLeavel] (
  [id] char(36) not null primary key,
  [name] text null
);

create table [SubjectQuestion] (
  [id] char(36) not null primary key,
  [categoryId] char(36) null,
  [typeId] char(36) null,
  [leavelId] char(36) null,
  [content] text null,
  [remorks2] text null,
  [createTime] datetime null
);

create table [SubjectType] (
  [id] char(36) not null primary key,
  [name] text null
);

create table [SubjetAnswerd] (
  [id] char(36) not null primary key,
  [questiontId] char(36) null,
  [answerd] text null,
  [isStandard] tinyint(1) not null default 0,
  [createTime] datetime(6) null
);

create table [TimingMessage] (
  [id] char(36) not null primary key,
  [content] text null,
  [getType] int not null default 0,
  [sendType] int not null default 0,
  [areaName] text null,
  [carCode] text null,
  [sendTime] datetime null,
  [status] int not null default 0,
  [remorks] text null,
  [insertTime] datetime null
);

create table [TotalIncomeAndPaymentDataDetail] (
  [id] int not null auto_increment primary key,
  [yearDate] int not null default 0,
  [monthDate] int not null default 0,
  [dayDate] int not null default 0,
  [totalRevenueIncome] decimal(18,2) not null default 0,
  [totalOrderNumber] int not null default 0,
  [totalEndorserPayment] decimal(18,2) not null default 0,
  [totalCarAwardPayment] decimal(18,2) not null default 0,
  [totalOrderAwardPayment] decimal(18,2) not null default 0,
  [totalRecodedAwardPayment] decimal(18,2) not null default 0,
  [totalVipSheepIncome] decimal(18,2) not null default 0,
  [totalConponPayment] decimal(18,2) not null default 0,
  [totalTaxPayment] decimal(18,2) not null default 0,
  [totalDriverIncome] decimal(18,2) not null default 0,
  [totalDriverIncomeWathdraw] decimal(18,2) not null default 0,
  [totalDriverIncomeDisWathdraw] decimal(18,2) not null default 0,
  [totalDriverBondMoney] decimal(18,2) not null default 0,
  [totalDriverBondMoneyWathdraw] decimal(18,2) not null default 0,
  [totalDriverBondMoneyDisWathdraw] decimal(18,2) not null default 0
);

create table [UserBank] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [userType] int not null default 0,
  [bankName] text null,
  [bankNo] text null,
  [nickName] text null,
  [createTime] datetime null
);

create table [UserBlockRecord] (
  [id] char(36) not null primary key,
  [userid] char(36) null,
  [reason] text null,
  [remarks] text null,
  [managerUser] text null,
  [interval] float not null default 0,
  [status] int not null default 0,
  [createTime] datetime null,
  [insertTime] datetime null,
  [finishedTime] datetime null
);

create table [UserBusiness] (
  [id] char(36) not null primary key,
  [name] text null,
  [tel] text null,
  [pwd] text null,
  [salt] text null,
  [sex] int not null default 0,
  [idCard] text null,
  [driveNo] text null,
  [avatar] text null,
  [city] text null,
  [areaName] text null,
  [mobileId] text null,
  [carNo] text null,
  [carType] int not null default 0,
  [carAttribute] int not null default 0,
  [carFeatureDic] text null,
  [carNoCreateTime] datetime null,
  [imgJiashi] text null,
  [imgXingshi] text null,
  [imgCarNo] text null,
  [imgBaoxian] text null,
  [imgIdCard1] text null,
  [imgRoadTransport] text null,
  [imgDegreeAngle] text null,
  [isLock] tinyint(1) not null default 0,
  [isBlock] tinyint(1) not null default 0,
  [status] int not null default 0,
  [statusMsg] text null,
  [baseInfoStatus] int not null default 0,
  [baseInfoStatusMsg] text null,
  [auditFaildType] int not null default 0,
  [bondStatus] int not null default 0,
  [bondStatusMsg] text null,
  [bondTradeNo] text null,
  [bondPayType] int not null default 0,
  [trainStatus] int not null default 0,
  [trainStatusMsg] text null,
  [DriverQuality] int not null default 0,
  [serviceScore] decimal(18,2) not null default 0,
  [workStatus] int not null default 0,
  [serviceStatus] int not null default 0,
  [serviceTradeNo] text null,
  [servicePayType] int not null default 0,
  [SettledStatus] int not null default 0,
  [SettledStatusMsg] text null,
  [SettledPayType] int not null default 0,
  [SettledTradeNo] text null,
  [validateStatus] int not null default 0,
  [isValidate] tinyint(1) not null default 0,
  [isVIPUser] tinyint(1) not null default 0,
  [FreeSnapCount] int not null default 0,
  [FreeSnapCount2] int not null default 0,
  [completeRate] decimal(18,2) not null default 0,
  [yearFiveStarRate] decimal(18,2) not null default 0,
  [totalBalance] decimal(18,2) not null default 0,
  [totalAmount] decimal(18,2) not null default 0,
  [onAmount] decimal(18,2) not null default 0,
  [offAmount] decimal(18,2) not null default 0,
  [onBalance] decimal(18,2) not null default 0,
  [terminalType] int not null default 0,
  [createTime] datetime null
);

create table [UserDialog] (
  [Id] int not null auto_increment primary key,
  [UserMobile] text null,
  [Title] text null,
  [Content] text null,
  [IsHandle] tinyint(1) not null default 0,
  [HandleResult] text null,
  [CreateTime] datetime null
);

create table [UserDiscount] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [discountId] char(36) null,
  [amount] decimal(18,2) not null default 0,
  [getType] int not null default 0,
  [status] int not null default 0,
  [city] text null,
  [createTime] datetime null,
  [useDate] datetime null,
  [timeOutDate] datetime null
);

create table [UserDriverJobCheck] (
  [id] char(36) not null primary key,
  [userid] char(36) null,
  [picture] text null,
  [status] int not null default 0,
  [statusMsg] text null,
  [createTime] datetime null,
  [updateTime] datetime null,
  [endtime] datetime null,
  [endtime2] datetime null
);

create table [UserInviter] (
  [id] char(36) not null primary key,
  [name] text null,
  [sex] int not null default 0,
  [tel] text null,
  [city] text null,
  [isLock] tinyint(1) not null default 0,
  [createTime] datetime null
);

create table [UserLeavel] (
  [id] char(36) not null primary key,
  [leavelName] text null,
  [sortId] int not null default 0,
  [orderCount] int not null default 0,
  [star] decimal(18,2) not null default 0,
  [workerOrderCount] int not null default 0,
  [workerStar] decimal(18,2) not null default 0
);

create table [UserLeavelCorrelation] (
  [id] char(36) not null primary key,
  [useId] char(36) null,
  [userLeavelId] char(36) null,
  [updateTime] datetime null
);

create table [UserPartner] (
  [id] char(36) not null primary key,
  [name] text null,
  [sex] int not null default 0,
  [tel] text null,
  [pwd] text null,
  [salt] text null,
  [city] text null,
  [isLock] tinyint(1) not null default 0,
  [userLevel] int not null default 0,
  [parentId] text null,
  [channelUser] int not null default 0,
  [channel] text null,
  [managerUser] text null,
  [marketArea] text null,
  [isOldUser] int not null default 0,
  [orderAmount] decimal(18,2) not null default 0,
  [totalBalance] decimal(18,2) not null default 0,
  [serviceInviteTime] datetime null,
  [createTime] datetime null
);

create table [UserPoint] (
  [id] char(36) not null primary key,
  [userId] text null,
  [city] text null
);

create table [UserShipper] (
  [id] char(36) not null primary key,
  [name] text null,
  [tel] text null,
  [pwd] text null,
  [salt] text null,
  [sex] int not null default 0,
  [city] text null,
  [areaName] text null,
  [mobileId] text null,
  [isLock] tinyint(1) not null default 0,
  [lockRemark] text null,
  [channel] text null,
  [terminalType] int not null default 0,
  [inviterId] text null,
  [SpecialBusinessId] char(36) null,
  [SpecialWorkerId] char(36) null,
  [totalBalance] decimal(18,2) not null default 0,
  [createTime] datetime null
);

create table [UserShipperChargeAmount] (
  [id] char(36) not null primary key,
  [amount] decimal(18,2) not null default 0,
  [giveAmount] decimal(18,2) not null default 0,
  [createTime] datetime null
);

create table [UserShipperChargeLog] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [orderNo] text null,
  [outTransNo] text null,
  [type] int not null default 0,
  [amount] decimal(18,2) not null default 0,
  [giveAmount] decimal(18,2) not null default 0,
  [createTime] datetime null
);

create table [Usertbl] (
  [id] char(36) not null primary key,
  [name] text null,
  [tel] text null,
  [city] text null,
  [userType] int not null default 0,
  [workerTypeId] char(36) null,
  [companyName] text null,
  [companyNo] text null,
  [serviceContent] text null,
  [imgIdCard1] text null,
  [imgbg] text null,
  [isLock] tinyint(1) not null default 0,
  [heartworktime] datetime null,
  [createTime] datetime null
);

create table [UserVIPAccountLog] (
  [id] char(36) not null primary key,
  [userId] text null,
  [amount] decimal(18,2) not null default 0,
  [orderTradeNo] text null,
  [status] int not null default 0,
  [payType] int not null default 0,
  [city] text null,
  [createTime] datetime null
);

create table [UserVIPGroupSetting] (
  [id] char(36) not null primary key,
  [name] text null,
  [amount] decimal(18,2) not null default 0,
  [discountAmount] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [uniqCodeId] text null,
  [recommendType] int not null default 0,
  [orderTypes] int not null default 0,
  [introPic] text null,
  [serviceDay] int not null default 0,
  [remorks] text null,
  [createTime] datetime null
);

create table [UserVIPGroupSettingCorrelation] (
  [id] char(36) not null primary key,
  [userVIPGroupSettingId] char(36) null,
  [areaId] text null,
  [carTypeId] char(36) null,
  [userVIPItemSettingId] char(36) null,
  [remorks] text null
);

create table [UserVIPItemSetting] (
  [id] char(36) not null primary key,
  [name] text null,
  [describe] text null,
  [pictureId] char(36) null,
  [remorks] text null,
  [createTime] datetime null
);

create table [UserVIPSetting] (
  [id] char(36) not null primary key,
  [userVIPSettingItemId] char(36) null,
  [areaId] text null,
  [carTypeId] char(36) null,
  [amount] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [UserVIPSettingCorrelation] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [userVIPGroupSettingId] char(36) null,
  [amount] decimal(18,2) not null default 0,
  [serviceDays] int not null default 0,
  [startTime] datetime null,
  [endTime] datetime null,
  [createTime] datetime null
);

create table [UserVIPSnapBuyLog] (
  [id] char(36) not null primary key,
  [userId] text null,
  [amount] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [serviceDays] int not null default 0,
  [createTime] datetime null
);

create table [UserWorker] (
  [id] char(36) not null primary key,
  [name] text null,
  [tel] text null,
  [pwd] text null,
  [salt] text null,
  [idCard] text null,
  [avatar] text null,
  [city] text null,
  [areaName] text null,
  [mobileId] text null,
  [workerType] int not null default 0,
  [ImgIdCardInHand] text null,
  [ImgHealthCard] text null,
  [imgBaoxian] text null,
  [imgIdCard1] text null,
  [isLock] tinyint(1) not null default 0,
  [lockUser] text null,
  [isBlock] tinyint(1) not null default 0,
  [status] int not null default 0,
  [statusMsg] text null,
  [baseInfoStatus] int not null default 0,
  [baseInfoStatusMsg] text null,
  [auditFaildType] int not null default 0,
  [bondStatus] int not null default 0,
  [bondStatusMsg] text null,
  [bondTradeNo] text null,
  [bondPayType] int not null default 0,
  [trainStatus] int not null default 0,
  [trainStatusMsg] text null,
  [SettledStatus] int not null default 0,
  [SettledStatusMsg] text null,
  [SettledPayType] int not null default 0,
  [SettledTradeNo] text null,
  [isCanWithdraw] int not null default 0,
  [canSnap] int not null default 0,
  [isSafe] int not null default 0,
  [firstSnap] int not null default 0,
  [SuggestCount] int not null default 0,
  [ViolationCount] int not null default 0,
  [TsCount] int not null default 0,
  [FreeSnapCount] int not null default 0,
  [isVIPUser] tinyint(1) not null default 0,
  [followUser] text null,
  [clothesStatus] int not null default 0,
  [completeRate] decimal(18,2) not null default 0,
  [yearFiveStarRate] decimal(18,2) not null default 0,
  [totalBalance] decimal(18,2) not null default 0,
  [totalAmount] decimal(18,2) not null default 0,
  [onAmount] decimal(18,2) not null default 0,
  [offAmount] decimal(18,2) not null default 0,
  [createTime] datetime null
);

create table [UserWorkerJobCheck] (
  [id] char(36) not null primary key,
  [userid] char(36) null,
  [workerTypeId] char(36) null,
  [picture] text null,
  [status] int not null default 0,
  [statusMsg] text null,
  [createTime] datetime null,
  [updateTime] datetime null
);

create table [VirtualMobileCallLog] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [callId] text null,
  [phoneNo] text null,
  [secretNo] text null,
  [peerNo] text null,
  [status] int not null default 0,
  [startTime] datetime null,
  [releaseTime] datetime null,
  [callSeconds] int not null default 0,
  [recordUrl] text null,
  [createTime] datetime null
);

create table [Withdraw] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [amount] decimal(18,2) not null default 0,
  [totalBalance] decimal(18,2) not null default 0,
  [onAmount] decimal(18,2) not null default 0,
  [offAmount] decimal(18,2) not null default 0,
  [bankName] text null,
  [bankNo] text null,
  [bankUser] text null,
  [applyStatus] int not null default 0,
  [dealStatus] int not null default 0,
  [dealTime] datetime null,
  [remark] text null,
  [createTime] datetime null
);

create table [WorkClothes] (
  [Id] int not null auto_increment primary key,
  [Name] text null,
  [CoverImage] text null,
  [InfoImageList] text null,
  [OriginalPrice] decimal(18,2) not null default 0,
  [DiscountPrice] decimal(18,2) not null default 0,
  [SkuList] text null,
  [OneUserMaxBuyCount] int not null default 0,
  [Sort] int not null default 0,
  [IsEnable] tinyint(1) not null default 0,
  [IsDelete] tinyint(1) not null default 0,
  [CreateTime] datetime null
);

create table [WorkClothesOrder] (
  [Id] int not null auto_increment primary key,
  [OrderNo] text null,
  [UserId] text null,
  [UserType] int not null default 0,
  [Name] text null,
  [Mobile] text null,
  [Address] text null,
  [ClothesId] int not null default 0,
  [ClothesName] text null,
  [Sku] text null,
  [Count] int not null default 0,
  [Amount] decimal(18,2) not null default 0,
  [TransactionNo] text null,
  [PayStatus] int not null default 0,
  [PayTime] datetime null,
  [CheckStatus] int not null default 0,
  [CreateTime] datetime null
);

create table [WorkerAreaSetting] (
  [id] char(36) not null primary key,
  [areaId] text null,
  [workerTypeId] char(36) null,
  [sortId] int not null default 0,
  [status] int not null default 0,
  [insertTime] datetime null
);

create table [WorkerBlockRecord] (
  [id] char(36) not null primary key,
  [userid] char(36) null,
  [reason] text null,
  [remarks] text null,
  [managerUser] text null,
  [interval] float not null default 0,
  [status] int not null default 0,
  [createTime] datetime null,
  [insertTime] datetime null,
  [finishedTime] datetime null
);

create table [WorkerPoint] (
  [id] char(36) not null primary key,
  [userId] text null,
  [city] text null,
  [lng] decimal(18,6) not null default 0,
  [lat] decimal(18,6) not null default 0
);

create table [WorkerPushAreaLeavelSetting] (
  [id] int not null auto_increment primary key,
  [areaId] text null,
  [userLeavelId] char(36) null,
  [pushLeavel] text null,
  [status] int not null default 0,
  [insertTime] datetime null
);

create table [WorkerTelAccountLog] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [orderNo] text null,
  [tradeNo] text null,
  [outTransNo] text null,
  [type] int not null default 0,
  [amount] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [WorkerTypeDictionary] (
  [id] char(36) not null primary key,
  [code] int not null default 0,
  [name] text null,
  [remorks] text null,
  [remorks2] text null,
  [status] int not null default 0,
  [picture] text null,
  [picture1] text null,
  [picture2] text null,
  [content] text null,
  [serverDesc] text null,
  [isCanServicesItem] int not null default 0,
  [CanServicesMinPeopleCount] int not null default 0,
  [CanServicesMaxPeopleCount] int not null default 0,
  [CanServicesDefaultPeopleCount] int not null default 0,
  [insertTime] datetime null default current_timestamp,
  [updateTime] datetime null
);

create table [WorkerVIPAccountLog] (
  [id] char(36) not null primary key,
  [userId] text null,
  [amount] decimal(18,2) not null default 0,
  [orderTradeNo] text null,
  [status] int not null default 0,
  [payType] int not null default 0,
  [city] text null,
  [createTime] datetime null
);

create table [WorkerVIPGroupSetting] (
  [id] char(36) not null primary key,
  [name] text null,
  [amount] decimal(18,2) not null default 0,
  [discountAmount] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [userGroup] int not null default 0,
  [addOrderRemark] text null,
  [uniqCodeId] text null,
  [serviceDay] int not null default 0,
  [packageDetail] text null,
  [remorks] text null,
  [createTime] datetime null
);

create table [WorkerVIPGroupSettingCorrelation] (
  [id] char(36) not null primary key,
  [userVIPGroupSettingId] char(36) null,
  [areaId] text null,
  [workerTypeId] char(36) null,
  [remorks] text null
);

create table [WorkerVIPSettingCorrelation] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [userVIPGroupSettingId] char(36) null,
  [amount] decimal(18,2) not null default 0,
  [serviceDays] int not null default 0,
  [startTime] datetime null,
  [endTime] datetime null,
  [createTime] datetime null
);

create table [WorkerVIPSnapBuyLog] (
  [id] char(36) not null primary key,
  [userId] text null,
  [amount] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [serviceDays] int not null default 0,
  [createTime] datetime null
);

create table [WorkerWithdraw] (
  [id] char(36) not null primary key,
  [userId] char(36) null,
  [amount] decimal(18,2) not null default 0,
  [totalBalance] decimal(18,2) not null default 0,
  [onAmount] decimal(18,2) not null default 0,
  [offAmount] decimal(18,2) not null default 0,
  [bankName] text null,
  [bankNo] text null,
  [bankUser] text null,
  [applyStatus] int not null default 0,
  [dealStatus] int not null default 0,
  [dealTime] datetime null,
  [remark] text null,
  [createTime] datetime null
);

create table [WxMessage] (
  [Id] int not null auto_increment primary key,
  [FromUserName] text null,
  [Message] text null,
  [Reply] text null,
  [CreateDate] text null,
  [CreateTime] datetime null
);

create table [ZWorkerTypeDictionary] (
  [id] char(36) not null primary key,
  [code] int not null default 0,
  [name] text null
);
