/* The record namespaces that every client service reads. */
global using VELRINIX.PEIS.DTO;
global using VELRINIX.PEIS.DTO.BookingSystem.PE;
global using VELRINIX.PEIS.DTO.BookingSystem.PE.Dict;
global using VELRINIX.PEIS.DTO.BookingSystem.PE.Project;
global using VELRINIX.PEIS.DTO.BookingSystem.MedicalHistory;
global using VELRINIX.PEIS.DTO.BookingSystem.PE.System;
global using VELRINIX.PEIS.DTO.BookingSystem.PE.PhysicalExaminationInquiry;
